/*
 * Turns bottom-sensor hits on grid nodes into falls. It subscribes to the sensor engine's grid
 * node signal in OnPostConstruct and removes the same handler in OnDeconstruct. Each hit takes
 * exactly one branch. A connected node goes through the drop command and its plain bubble falls.
 * Otherwise an iron bubble not yet forced to fall is dropped, or failing that a sticky bubble.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class LevelBottomSensorController : BaseController
    {
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        [Inject] public ILevelBottomSensorEngine _levelBottomSensorEngine { private get; set; }

        [Inject] public IBubblesEngine _bubblesEngine { private get; set; }

        [Inject] public IIronBubbleEngine _ironBubbleEngine { private get; set; }

        [Inject] public IStickyBubbleEngine _stickyBubbleEngine { private get; set; }

        protected override void OnPostConstruct()
        {
            _levelBottomSensorEngine.GridNodeTriggerSignal.AddListener(HandleGridNodeTrigger);
        }

        protected override void OnDeconstruct()
        {
            _levelBottomSensorEngine.GridNodeTriggerSignal.RemoveListener(HandleGridNodeTrigger);
        }

        void HandleGridNodeTrigger(GridNodeData gridNode)
        {
            if (gridNode.IsConnectedToOtherNodes)
            {
                // The command takes a list, so the single node is wrapped in a new one.
                _gameplayNoAllocCommands.DropGridNodesCommand.Execute(new List<GridNodeData>() { gridNode });
                if (gridNode.BubbleData != null)
                {
                    _bubblesEngine.MakeBubbleFallThrough(gridNode.BubbleData);
                }
            }
            else if (gridNode.IronBubbleData != null &&
                     gridNode.IronBubbleData.isForcedToFall == false)
            {
                _ironBubbleEngine.MakeIronBubbleFallThrough(gridNode.IronBubbleData);
                // Marked after the call, so later hits on the same node skip this branch and go on
                // to the sticky check.
                gridNode.IronBubbleData.isForcedToFall = true;
            }
            else if (gridNode.StickyBubbleData != null)
            {
                _stickyBubbleEngine.MakeStickyBubbleFallThrough(gridNode.StickyBubbleData);
            }
        }
    }
}
