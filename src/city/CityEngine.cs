/*
 * LoadVisuals builds the map once from the city model, and UpdateCity keeps it in step afterwards.
 * Every other member reads the node dictionaries that LoadVisuals fills, so those members work
 * only for paths loaded there; the dictionary indexers throw for any other path. AddBackground has
 * to run before LoadVisuals, or no building gets a background visual. Taps go out through the two
 * signals with the tapped path. Each focus or animation method returns its coroutine, so a caller
 * can yield until the move or tween finishes. Dragging and each new focus stop any running focus
 * tween on the shared map transform.
 */
using System.Collections;
using System.Collections.Generic;
using Alsanor.Signals;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// The city map in the City scene: its visuals, camera and node taps. Every level node and
    /// building is a tappable node on the map ("Level 001-001-001", "Building 001-001-005" with its
    /// "Upgrade" button), laid out by branch and level in screen pixels; focusing moves the map so
    /// the node sits in the middle of the screen. Dragging anywhere on the map pans it, unless
    /// the tutorials have turned that off.
    /// </summary>
    public class CityEngine : MonoBehaviour, ICityEngine, IBeginDragHandler, IDragHandler
    {
        /// <summary>
        /// Map layout in pixels: nodes are 100 square, levels sit 160 apart vertically and branches
        /// 300 apart horizontally. A building sits 120 to the right of its level's spot, and the
        /// background is a 10000 square.
        /// </summary>
        private const float MAP_BACKGROUND_SIZE = 10000f;
        private const float NODE_SIZE = 100f;
        private const float LEVEL_SPACING = 160f;
        private const float BRANCH_SPACING = 300f;
        private const float BUILDING_OFFSET = 120f;

        /// <summary>
        /// Raised with the tapped path. For buildings, the second value tells whether the building
        /// itself or its upgrade button was tapped.
        /// </summary>
        private readonly Signal<NodePath> _levelSelectedSignal = new Signal<NodePath>();
        private readonly Signal<NodePath, BuildingSelectionType> _buildingSelectedSignal = new Signal<NodePath, BuildingSelectionType>();

        /// <summary>
        /// All are keyed by node path and filled once in LoadVisuals. Upgrade buttons exist only
        /// for factories, and visuals only when a background was added first.
        /// </summary>
        private readonly Dictionary<NodePath, Button> _levelNodes = new Dictionary<NodePath, Button>();
        private readonly Dictionary<NodePath, Button> _buildingNodes = new Dictionary<NodePath, Button>();
        private readonly Dictionary<NodePath, Button> _upgradeButtons = new Dictionary<NodePath, Button>();
        private readonly Dictionary<NodePath, TextMeshProUGUI> _infoLabels = new Dictionary<NodePath, TextMeshProUGUI>();
        private readonly Dictionary<NodePath, BuildingNodeSetupBehaviour> _buildingVisuals = new Dictionary<NodePath, BuildingNodeSetupBehaviour>();

        [Inject]
        public IFactoryDescriptionConfig _factoryDescriptionConfig { private get; set; }

        private RectTransform _map;
        private CityBackgroundRoot _backgroundRoot;
        /// <summary>
        /// Gates drag panning in OnDrag and starts out on.
        /// </summary>
        private bool _isPinchZoomEnabled = true;
        /// <summary>
        /// Pointer position at the previous drag event, so each OnDrag moves the map only by the
        /// movement since then.
        /// </summary>
        private Vector2 _lastDragPosition;

        public Signal<NodePath> LevelSelectedSignal
        {
            get { return _levelSelectedSignal; }
        }

        public Signal<NodePath, BuildingSelectionType> BuildingSelectedSignal
        {
            get { return _buildingSelectedSignal; }
        }

        public void LoadVisuals(CityModel cityModel)
        {
            // The map is a plain container under this object, so changing its local position pans
            // every node at once.
            _map = new GameObject("Map", typeof(RectTransform)).GetComponent<RectTransform>();
            _map.SetParent(transform, false);
            GameObject background = new GameObject("Background", typeof(RectTransform));
            background.GetComponent<RectTransform>().SetParent(_map, false);
            // A clear 10000-square image is still a raycast target, so a drag that starts on empty
            // map space still reaches this object's drag handlers.
            background.GetComponent<RectTransform>().sizeDelta = Vector2.one * MAP_BACKGROUND_SIZE;
            background.AddComponent<Image>().color = Color.clear;
            foreach (LevelNodeConfig levelNode in cityModel.cityConfig.levelNodes)
            {
                NodePath path = levelNode.path;
                _levelNodes[path] = CreateNode("Level " + path, _map, NodePosition(path), () => _levelSelectedSignal.Dispatch(path));
            }
            foreach (NodePath buildingPath in cityModel.GetBuildingsPaths())
            {
                // The path is copied into a loop-local, so each building's tap closures keep their
                // own path and report the node that was actually tapped.
                NodePath path = buildingPath;
                Button building = CreateNode("Building " + path, _map, NodePosition(path) + Vector3.right * BUILDING_OFFSET, () => _buildingSelectedSignal.Dispatch(path, BuildingSelectionType.Building));
                _buildingNodes[path] = building;
                SetupBuildingVisual(cityModel, path);
                if (cityModel.GetBuildingType(path) == BuildingType.Factory)
                {
                    // Upgrade buttons are made only for factories. Each is a child of its
                    // building, 100 pixels above its centre, so it moves and scales with the
                    // building.
                    _upgradeButtons[path] = CreateNode("Upgrade", building.transform, Vector3.up * NODE_SIZE, () => _buildingSelectedSignal.Dispatch(path, BuildingSelectionType.UpgradeButton));
                }
                TextMeshProUGUI infoLabel = new GameObject("Info", typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
                infoLabel.transform.SetParent(building.transform, false);
                // The label ignores raycasts, so it never blocks taps on its building, and it
                // stays hidden until ShowInfoLabel.
                infoLabel.raycastTarget = false;
                infoLabel.gameObject.SetActive(false);
                _infoLabels[path] = infoLabel;
            }
            // Sets interactivity and upgrade state at once, instead of leaving every new button
            // tappable.
            UpdateCity(cityModel);
            // Starts with the last unlocked main-branch level in view. For example, on a 1080x1920
            // screen a node at (100, 800) puts the map at (440, 160). With no valid path, the map
            // stays at its origin.
            NodePath lastUnlocked = cityModel.GetLastUnlockedMainBranchLevelPath();
            if (lastUnlocked.IsValid())
            {
                _map.localPosition = ScreenCenter() - NodePosition(lastUnlocked);
            }
        }

        /// <summary>
        /// Level nodes open with their level, buildings once the level they stand on is beaten; a
        /// built factory below its top tier shows its upgrade button.
        /// </summary>
        public void UpdateCity(CityModel cityModel)
        {
            foreach (KeyValuePair<NodePath, Button> levelNode in _levelNodes)
            {
                levelNode.Value.interactable = cityModel.IsLevelUnlocked(levelNode.Key);
            }
            foreach (KeyValuePair<NodePath, Button> buildingNode in _buildingNodes)
            {
                buildingNode.Value.interactable = cityModel.IsBuildingUnlocked(buildingNode.Key);
            }
            foreach (KeyValuePair<NodePath, Button> upgradeButton in _upgradeButtons)
            {
                BuildingProgress progress = cityModel.GetBuildingProgress(upgradeButton.Key);
                // The button shows only for a built factory whose next tier exists. At tier index
                // 2 the check is for tier 3, so a factory at its top tier hides it.
                bool canUpgrade = progress != null && progress.factoryProgress != null
                    && cityModel.IsValidFactoryUpgradeTier(progress.factoryProgress.upgradeTierIndex + 1, progress.factoryProgress.resourceType);
                upgradeButton.Value.gameObject.SetActive(canUpgrade);
                // Every built factory has its type's sprite applied again, whether or not it can
                // be upgraded.
                if (progress != null && progress.factoryProgress != null)
                {
                    UpdateFactorySprite(upgradeButton.Key, progress.factoryProgress.resourceType);
                }
            }
        }

        public void AddBackground(CityBackgroundRoot backgroundRoot, IResourceDescriptionConfig resourceDescriptionConfig)
        {
            // Stored for SetupBuildingVisual, which LoadVisuals calls for each building.
            _backgroundRoot = backgroundRoot;
        }

        public void SetPinchZoomEnabled(bool isEnabled)
        {
            _isPinchZoomEnabled = isEnabled;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            // Starts from the press position, so the first drag step also includes any movement
            // made before the drag threshold was passed.
            _lastDragPosition = eventData.pressPosition;
        }

        public void OnDrag(PointerEventData eventData)
        {
            // DOKill stops a running focus tween so it does not fight the finger. The last
            // position updates even while panning is off, so turning panning back on mid-drag
            // causes no jump.
            if (_isPinchZoomEnabled)
            {
                _map.DOKill();
                _map.localPosition += (Vector3)(eventData.position - _lastDragPosition);
            }
            _lastDragPosition = eventData.position;
        }

        public Coroutine FocusOnLevelNode(NodePath nodePath, float duration)
        {
            // The coroutine ends once the map arrives. The building variant aims 120 pixels
            // further right, where the building node sits.
            return StartCoroutine(FocusRoutine(NodePosition(nodePath), duration));
        }

        public Coroutine FocusOnBuildingNode(NodePath nodePath, float duration)
        {
            return StartCoroutine(FocusRoutine(NodePosition(nodePath) + Vector3.right * BUILDING_OFFSET, duration));
        }

        public Coroutine FocusOnSeriesOfLevelNodes(List<NodePath> nodePaths, float timePer)
        {
            // Nodes are visited one after another, each move waiting for the previous one; three
            // paths at 0.5 s each take 1.5 s in total.
            return StartCoroutine(FocusOnSeriesRoutine(nodePaths, timePer));
        }

        public Rect ScreenRectOfLevelNode(NodePath nodePath)
        {
            // A dictionary lookup, so a path not loaded by LoadVisuals throws.
            return ScreenRect(_levelNodes[nodePath]);
        }

        public Rect ScreenRectOfBuildingNode(NodePath nodePath)
        {
            return ScreenRect(_buildingNodes[nodePath]);
        }

        /// <summary>
        /// isCurrent marks the node the player plays next, which is drawn larger.
        /// </summary>
        public void SetLevelLock(NodePath nodePath, bool locked, bool isCurrent)
        {
            Button levelNode = _levelNodes[nodePath];
            levelNode.interactable = !locked;
            // Only this node's tap state and scale change. A later UpdateCity resets interactable
            // from the model but leaves the scale as it is.
            levelNode.transform.localScale = Vector3.one * (isCurrent ? 1.2f : 1f);
        }

        public void ShowInfoLabel(string text, float duration, NodePath buildingPath)
        {
            // Each call starts its own routine, which hides the label again after duration
            // seconds.
            StartCoroutine(InfoLabelRoutine(_infoLabels[buildingPath], text, duration));
        }

        public void UpdateFactorySprite(NodePath nodePath, Resource.Type resourceType)
        {
            FactoryDescriptionConfigEntry description = _factoryDescriptionConfig.GetDescriptionForType(resourceType);
            // An unknown resource type gives a null sprite. The background visual, if one was
            // registered, gets the same sprite as the node.
            Sprite sprite = description == null ? null : description.buildingSprite;
            _buildingNodes[nodePath].GetComponent<Image>().sprite = sprite;
            BuildingNodeSetupBehaviour setupBehaviour;
            if (_buildingVisuals.TryGetValue(nodePath, out setupBehaviour))
            {
                setupBehaviour.buildingRenderer.sprite = sprite;
            }
        }

        public Coroutine PlayBuildingConstructionAnimation(NodePath nodePath)
        {
            Transform building = _buildingNodes[nodePath].transform;
            // Any earlier tween is stopped and the scale reset, so every play starts from 1. The
            // sequence grows to 1.3 over 0.25 s, then shrinks back over another 0.25 s, 0.5 s in
            // all.
            building.DOKill();
            building.localScale = Vector3.one;
            return StartCoroutine(WaitForTween(DOTween.Sequence()
                .Insert(0f, building.DOScale(1.3f, 0.25f))
                .Insert(0.25f, building.DOScale(1f, 0.25f))));
        }

        public void PrepNodeForReveal(NodePath nodePath)
        {
            Transform levelNode = _levelNodes[nodePath].transform;
            // Must come before PlayRevealNodeAnimation, which grows the node from this zero scale
            // to 1.2, the same size SetLevelLock gives the current node.
            levelNode.localScale = Vector3.zero;
        }

        public Coroutine PlayRevealNodeAnimation(NodePath nodePath)
        {
            return StartCoroutine(WaitForTween(_levelNodes[nodePath].transform.DOScale(1.2f, 0.4f).SetEase(Ease.OutBack)));
        }

        /// <summary>
        /// Every node is a 100-square Image with a Button on it. The image is the tap target, and
        /// for buildings it also carries the sprite.
        /// </summary>
        private Button CreateNode(string nodeName, Transform parent, Vector3 localPosition, System.Action onTap)
        {
            GameObject node = new GameObject(nodeName, typeof(RectTransform));
            RectTransform rectTransform = node.GetComponent<RectTransform>();
            rectTransform.SetParent(parent, false);
            rectTransform.sizeDelta = new Vector2(NODE_SIZE, NODE_SIZE);
            rectTransform.localPosition = localPosition;
            node.AddComponent<Image>();
            Button button = node.AddComponent<Button>();
            button.AddClickListener(onTap);
            return button;
        }

        /// <summary>
        /// A building's visual comes from the background scene; a background without one for this
        /// node gets a blank one, so the dialogs always find the building's sprite.
        /// </summary>
        private void SetupBuildingVisual(CityModel cityModel, NodePath path)
        {
            // Without a background added before LoadVisuals, the building gets no visual, and its
            // node keeps an image with no sprite.
            if (_backgroundRoot == null)
            {
                return;
            }
            string branchName = cityModel.GetBranchRootConfig(path.branch).branchName;
            BuildingNodeSetupBehaviour setupBehaviour = _backgroundRoot.GetBuildingSetupBehaviour(branchName, path.level);
            if (setupBehaviour == null)
            {
                // The new object is named the same way as the background's own visuals, so a later
                // GetBuildingSetupBehaviour finds it.
                GameObject visual = new GameObject(CityBackgroundRoot.BuildingVisualName(branchName, path.level));
                visual.transform.SetParent(_backgroundRoot.transform, false);
                setupBehaviour = visual.AddComponent<BuildingNodeSetupBehaviour>();
                setupBehaviour.buildingRenderer = visual.AddComponent<SpriteRenderer>();
                // The sprite comes from a fresh 100x100 texture with its pivot at the centre.
                setupBehaviour.buildingRenderer.sprite = Sprite.Create(new Texture2D((int)NODE_SIZE, (int)NODE_SIZE), new Rect(0f, 0f, NODE_SIZE, NODE_SIZE), Vector2.one * 0.5f);
            }
            _buildingVisuals[path] = setupBehaviour;
            // The tap node shows the same sprite as the background visual.
            _buildingNodes[path].GetComponent<Image>().sprite = setupBehaviour.buildingRenderer.sprite;
        }

        private static Vector3 NodePosition(NodePath nodePath)
        {
            // Branch 1, level 5 gives (100, 800). Branch 2, level 3 gives (400, 480), and its
            // building sits at (520, 480).
            return new Vector3(BRANCH_SPACING * (nodePath.branch - 1) + NODE_SIZE, LEVEL_SPACING * nodePath.level, 0f);
        }

        private static Vector3 ScreenCenter()
        {
            // Reads the screen size in pixels at call time, so the target follows the current
            // resolution.
            return new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        }

        private static Rect ScreenRect(Button node)
        {
            Vector3[] corners = new Vector3[4];
            ((RectTransform)node.transform).GetWorldCorners(corners);
            // GetWorldCorners gives the bottom-left corner first and the top-right third, so their
            // difference is the width and height.
            return new Rect(corners[0].x, corners[0].y, corners[2].x - corners[0].x, corners[2].y - corners[0].y);
        }

        private IEnumerator FocusRoutine(Vector3 nodePosition, float duration)
        {
            // Stops any running focus, so the new one replaces it rather than competing with it.
            _map.DOKill();
            yield return _map.DOLocalMove(ScreenCenter() - nodePosition, duration).SetEase(Ease.InOutSine).WaitForCompletion();
        }

        private IEnumerator FocusOnSeriesRoutine(List<NodePath> nodePaths, float timePer)
        {
            foreach (NodePath nodePath in nodePaths)
            {
                yield return FocusRoutine(NodePosition(nodePath), timePer);
            }
        }

        private IEnumerator InfoLabelRoutine(TextMeshProUGUI label, string text, float duration)
        {
            label.text = text;
            label.gameObject.SetActive(true);
            // WaitForSeconds runs on scaled time, so a zero time scale keeps the label showing.
            yield return new WaitForSeconds(duration);
            label.gameObject.SetActive(false);
        }

        private static IEnumerator WaitForTween(Tween tween)
        {
            // Wraps the tween's completion wait in an iterator, so StartCoroutine can return a
            // Coroutine that callers yield on.
            yield return tween.WaitForCompletion();
        }
    }
}
