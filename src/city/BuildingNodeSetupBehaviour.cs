using UnityEngine;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// The visual of one building in the city background scene.
    /// </summary>
    public class BuildingNodeSetupBehaviour : MonoBehaviour
    {
        public SpriteRenderer buildingRenderer;
    }
}
