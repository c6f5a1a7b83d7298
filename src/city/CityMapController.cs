/*
 * Subscribes two handlers to the city engine's level and building selection signals after
 * injection and removes them on deconstruction. Each handler gets a fresh command from the
 * inherited command factory and starts it with the tapped node path, without waiting for it to
 * finish.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Routes the map's level and building taps to their commands.
    /// </summary>
    public class CityMapController : BaseCommandController
    {
        [Inject]
        public ICityEngine _cityEngine { private get; set; }

        protected override void OnPostConstruct()
        {
            _cityEngine.LevelSelectedSignal.AddListener(HandleLevelSelected);
            _cityEngine.BuildingSelectedSignal.AddListener(HandleBuildingSelected);
        }

        protected override void OnDeconstruct()
        {
            // Removes the same delegates that OnPostConstruct added, so the engine's signals stop
            // calling this controller once it is torn down.
            _cityEngine.LevelSelectedSignal.RemoveListener(HandleLevelSelected);
            _cityEngine.BuildingSelectedSignal.RemoveListener(HandleBuildingSelected);
        }

        private void HandleLevelSelected(NodePath nodePath)
        {
            // A level tap passes no dialog highlight, only the default value of
            // StartLevelDialogHighlightData.
            _commandFactory.Get<HandleLevelSelectedCommand>().ExecuteAsync(nodePath, default(StartLevelDialogHighlightData));
        }

        private void HandleBuildingSelected(NodePath nodePath, BuildingSelectionType selectionType)
        {
            _commandFactory.Get<HandleBuildingSelectedCommand>().ExecuteAsync(nodePath, selectionType);
        }
    }
}
