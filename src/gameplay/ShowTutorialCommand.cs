/*
 * Maps a tutorial name to the command that presents it. Execute records a breadcrumb, then
 * switches on the name. The two overlay names start their own tutorial commands. Most popup names
 * start TutorialPopupCommand with the matching popup type, and the three boost names start
 * TutorialBoostUnlockCommand with the matching boost type. The coroutines those commands return
 * are not awaited, so Execute returns as soon as the chosen command has been started.
 */
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// The command holds no per-call state, so the same instance can run again for each tutorial
    /// name.
    /// </summary>
    public class ShowTutorialCommand : BaseNoAllocCommand
    {
        /// <summary>
        /// Each case asks this factory for its command instance before starting it.
        /// </summary>
        [Inject] public CommandFactory _commandFactory { private get; set; }

        /// <summary>
        /// Runs synchronously and returns nothing. Callers cannot tell from here when the tutorial
        /// is dismissed.
        /// </summary>
        public void Execute(TutorialName tutorialName)
        {
            // Logged before the switch, so None and unmapped names leave a breadcrumb too.
            SBDebug.AddBreadcrumb("Tutorial: " + tutorialName);
            
            switch (tutorialName)
            {
                case TutorialName.OverlayAimHere:
                    // Unlike the popup cases, this overlay command takes no argument.
                    _commandFactory.Get<TutorialAimHereCommand>().ExecuteAsync();
                    break;
                case TutorialName.PopupMatchThree:
                    // Each popup name maps to the TutorialPopupType of the same suffix, for
                    // example PopupMatchThree to MatchThree.
                    _commandFactory.Get<TutorialPopupCommand>().ExecuteAsync(TutorialPopupType.MatchThree);
                    break;
                case TutorialName.PopupBubbleBounce:
                    _commandFactory.Get<TutorialPopupCommand>().ExecuteAsync(TutorialPopupType.BubbleBounce);
                    break;
                case TutorialName.PopupChainReaction:
                    _commandFactory.Get<TutorialPopupCommand>().ExecuteAsync(TutorialPopupType.ChainReaction);
                    break;
                case TutorialName.PopupGoldenHinge:
                    _commandFactory.Get<TutorialPopupCommand>().ExecuteAsync(TutorialPopupType.GoldenHinge);
                    break;
                case TutorialName.OverlayBubbleSwap:
                    _commandFactory.Get<TutorialBubbleSwapCommand>().ExecuteAsync();
                    break;
                case TutorialName.PopupCollectible:
                    _commandFactory.Get<TutorialPopupCommand>().ExecuteAsync(TutorialPopupType.Collectible);
                    break;
                case TutorialName.PopupCompanion:
                    _commandFactory.Get<TutorialPopupCommand>().ExecuteAsync(TutorialPopupType.Companion);
                    break;
                case TutorialName.PopupObjectiveBalloonBlock:
                    _commandFactory.Get<TutorialPopupCommand>().ExecuteAsync(TutorialPopupType.ObjectiveBalloonBlock);
                    break;
                case TutorialName.PopupObjectiveBalloonBounce:
                    _commandFactory.Get<TutorialPopupCommand>().ExecuteAsync(TutorialPopupType.ObjectiveBalloonBounce);
                    break;
                case TutorialName.PopupObjectiveFire:
                    _commandFactory.Get<TutorialPopupCommand>().ExecuteAsync(TutorialPopupType.ObjectiveFire);
                    break;
                case TutorialName.PopupRemoveHingeBoost:
                    // Boost tutorials pass a BoostType instead of a popup type.
                    // TutorialBoostUnlockCommand derives the popup itself.
                    _commandFactory.Get<TutorialBoostUnlockCommand>().ExecuteAsync(BoostType.RemoveHinge);
                    break;
                case TutorialName.PopupFireballBoost:
                    _commandFactory.Get<TutorialBoostUnlockCommand>().ExecuteAsync(BoostType.Fireball);
                    break;
                case TutorialName.PopupBombRushBoost:
                    _commandFactory.Get<TutorialBoostUnlockCommand>().ExecuteAsync(BoostType.BombRush);
                    break;
                case TutorialName.PopupHinge:
                    _commandFactory.Get<TutorialPopupCommand>().ExecuteAsync(TutorialPopupType.Hinge);
                    break;
                case TutorialName.PopupPigeonHouseDestruction:
                    _commandFactory.Get<TutorialPopupCommand>().ExecuteAsync(TutorialPopupType.PigeonHouseDestruction);
                    break;
                case TutorialName.PopupPigeonHouseHinge:
                    _commandFactory.Get<TutorialPopupCommand>().ExecuteAsync(TutorialPopupType.PigeonHouseHinge);
                    break;
                case TutorialName.None:
                    // For sanity reasons, if there is no tutorial to be shown, show nothing.
                    break;
                // Reached by any enum value not listed above. It logs an error and shows nothing,
                // without throwing.
                default:
                    SBDebug.LogError("No command found for tutorial name", tutorialName.ToString());
                    break;
            }
        }
    }
}
