/// <summary>
/// Provides references to Unity respectivly string constants for sorting layers and tags
/// </summary>
public static class SortingLayers
{
	/// <summary>
	/// Each value must match a sorting layer name defined in the project. Render order follows the
	/// layer order in project settings, not this declaration order. Static readonly means callers
	/// read the value at runtime rather than compiling it in.
	/// </summary>
	public static readonly string BACKGROUND = "Background";
	public static readonly string UI_BACK = "UIBack";
	/// <summary>
	/// Default is the built-in layer renderers use unless assigned another.
	/// </summary>
	public static readonly string DEFAULT = "Default";
	public static readonly string UI = "UI";
	public static readonly string UI_FRONT = "UIFront";
	public static readonly string GAMEPLAY_CANNON = "GameplayCannon";
	public static readonly string GAMEPLAY_ELEMENTS = "GameplayElements";
	public static readonly string GAMEPLAY_ELEMENT_ATTACHMENTS = "GameplayElementAttachments";
	public static readonly string GAMEPLAY_ELEMENT_OVERLAYS = "GameplayElementOverlays";
	public static readonly string CITY_BUILDINGS = "CityBuildings";
	public static readonly string CITY_OVERLAY = "CityOverlay";
	public static readonly string FOREGROUND = "Foreground";

}

public static class Tags
{
	/// <summary>
	/// These seven are Unity's built-in tags. MainCamera is the tag Camera.main searches for, and
	/// EditorOnly objects are stripped from player builds.
	/// </summary>
	public static readonly string UNTAGGED = "Untagged";
	public static readonly string RESPAWN = "Respawn";
	public static readonly string FINISH = "Finish";
	public static readonly string EDITOR_ONLY = "EditorOnly";
	public static readonly string MAIN_CAMERA = "MainCamera";
	public static readonly string PLAYER = "Player";
	public static readonly string GAME_CONTROLLER = "GameController";
	/// <summary>
	/// From here on the tags are project-defined and must exist in the Tag Manager; CompareTag with
	/// an undefined tag reports an error.
	/// </summary>
	public static readonly string BUBBLE = "Bubble";
	public static readonly string BUBBLE_PRE_COLLISION_TRIGGER = "BubblePreCollisionTrigger";
	public static readonly string SENSOR = "Sensor";
	public static readonly string OBJECTIVE_BALLOON = "ObjectiveBalloon";
	public static readonly string BOUNCER = "Bouncer";
	public static readonly string SPIKE = "Spike";
	public static readonly string LEVEL_BOTTOM = "LevelBottom";
	public static readonly string BUBBLE_SHARD = "BubbleShard";
	public static readonly string OBJECTIVE_COLLECTIBLE = "ObjectiveCollectible";
	public static readonly string LIFTING_BALLOON = "LiftingBalloon";
	public static readonly string DELIMITER = "Delimiter";
	public static readonly string FLAMMABLE = "Flammable";
	public static readonly string MINE_CART_WAYPOINT = "MineCartWaypoint";
	public static readonly string MINE_CART = "MineCart";
	public static readonly string INTERACTIVE_ELEMENT = "InteractiveElement";
	public static readonly string WALL = "Wall";
	public static readonly string CAULDRON = "Cauldron";
	public static readonly string POWER_UP = "PowerUp";
	public static readonly string MAP_NODE = "MapNode";
	public static readonly string MAP_NODE_CONTAINER = "MapNodeContainer";
	public static readonly string GAMEPLAY_STORY_ELEMENT = "GameplayStoryElement";
	public static readonly string IRON_BUBBLE = "IronBubble";
	public static readonly string PIGEON_HOUSE = "PigeonHouse";
	public static readonly string IRON_MAGNET = "IronMagnet";
	public static readonly string TURBINE = "Turbine";
	public static readonly string STICKY_BUBBLE = "StickyBubble";
	public static readonly string FIREBALL = "Fireball";
	public static readonly string HELICOPTER_HINGE = "HelicopterHinge";
}
