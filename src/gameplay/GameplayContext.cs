/*
 * Sets up the gameplay scene's dependency context. The base class receives a freshly built list of
 * gameplay controllers, and mapBindings adds the gameplay models, signals and helpers on top of
 * the base bindings. Each of those bindings is a singleton, so all commands and controllers
 * injected from this context share one instance of each.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class GameplayContext : BaseControllerContext
    {
        public GameplayContext(ContextView contextView) : base(contextView)
        {
        }

        /// <summary>
        /// Builds a new set of controller objects each time the base asks for them; none is shared
        /// with another context.
        /// </summary>
        protected override List<BaseController> CreateControllers()
        {
            List<BaseController> controllers = new List<BaseController>();

            controllers.Add(new CannonController());
            controllers.Add(new ShotBubbleController());
            controllers.Add(new BubblesController());
            controllers.Add(new GatheredResourcesController());
            controllers.Add(new PhysicsCullingController());
            controllers.Add(new LevelBottomSensorController());
            controllers.Add(new BouncerController());
            controllers.Add(new StickyBubbleController());
            controllers.Add(new TurbineController());
            controllers.Add(new ObjectiveBalloonController());
            controllers.Add(new PigeonHouseController());
            controllers.Add(new ObjectiveProgressController());

            return controllers;
        }

        protected override void mapBindings()
        {
            // The base bindings go in first, and the gameplay bindings below are added to them.
            base.mapBindings();

            // As a singleton, its cache of command instances is shared by everything injected in
            // this context.
            injectionBinder.Bind<GameplayNoAllocCommands>().ToSingleton();
            injectionBinder.Bind<GameplaySignals>().ToSingleton();
            injectionBinder.Bind<GameplayUISignals>().ToSingleton();
            injectionBinder.Bind<StateModel>().ToSingleton();
            injectionBinder.Bind<GameplayStateModel>().ToSingleton();
            injectionBinder.Bind<PauseModel>().ToSingleton();
            injectionBinder.Bind<LevelModel>().ToSingleton();
            injectionBinder.Bind<LevelScrollModel>().ToSingleton();
            injectionBinder.Bind<PhysicsCullingModel>().ToSingleton();
            injectionBinder.Bind<CannonModel>().ToSingleton();
            injectionBinder.Bind<ObjectivesModel>().ToSingleton();
            injectionBinder.Bind<ScoreModel>().ToSingleton();
            injectionBinder.Bind<BubbleColorModel>().ToSingleton();
            injectionBinder.Bind<GatheredResourcesModel>().ToSingleton();
            injectionBinder.Bind<GameStatisticsModel>().ToSingleton();
            injectionBinder.Bind<LogicModel>().ToSingleton();
            // Holds the room queue and fire flags for the whole level, shared by every injected
            // user.
            injectionBinder.Bind<FireObjectiveModel>().ToSingleton();
            injectionBinder.Bind<MineCartObjectiveModel>().ToSingleton();
            injectionBinder.Bind<PigeonHouseModel>().ToSingleton();
            injectionBinder.Bind<ObjectiveBalloonModel>().ToSingleton();
            injectionBinder.Bind<IronMagnetModel>().ToSingleton();
            injectionBinder.Bind<GridNodeHashSetPool>().ToSingleton();
            injectionBinder.Bind<ModalDialogModel>().ToSingleton();
            injectionBinder.Bind<AuxEnginesHolder>().ToSingleton();
        }
    }
}
