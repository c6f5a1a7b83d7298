/*
 * Gives every building dialog one result type. A subclass fills only the fields its outcome needs
 * through the static factories, so a caller must read type first to know which fields hold data.
 * The back button goes through the same path as the close button.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Base of the dialogs opened for a building. The dialog is configured for one node and is
    /// dismissed with a BuildResult; closing it gives BuildResult.None().
    /// </summary>
    public abstract class BaseBuildDialogRoot : AnimatedModalSceneRoot<BaseBuildDialogRoot.BuildResult>
    {
        public class BuildResult
        {
            public enum Type
            {
                None,
                Built,
                Upgraded,
                ShowMeMissingResources,
                ShowMeMissingBuilders
            }

            /// <summary>
            /// Which fields are set depends on type. Built sets the coin and resource nets, plus
            /// boosts in one overload. Each ShowMe type sets only its missing list or config. None
            /// and Upgraded set nothing, so their numbers are zero and their references null.
            /// </summary>
            public Type type;
            public int netCoins;
            public ResourceCollection netResources;
            public List<Boost> boosts;
            public List<Resource.Type> missingResourceTypes;
            public IBuildersDependentConfig missingBuildersConfig;

            public static BuildResult None()
            {
                return new BuildResult { type = Type.None };
            }

            public static BuildResult Built(int netCoins, ResourceCollection netResources)
            {
                return new BuildResult { type = Type.Built, netCoins = netCoins, netResources = netResources };
            }

            public static BuildResult Built(int netCoins, ResourceCollection netResources, List<Boost> boosts)
            {
                return new BuildResult { type = Type.Built, netCoins = netCoins, netResources = netResources, boosts = boosts };
            }

            public static BuildResult Upgraded()
            {
                return new BuildResult { type = Type.Upgraded };
            }

            public static BuildResult ShowMeMissingResources(List<Resource.Type> missingResourceTypes)
            {
                return new BuildResult { type = Type.ShowMeMissingResources, missingResourceTypes = missingResourceTypes };
            }

            public static BuildResult ShowMeMissingBuilders(IBuildersDependentConfig missingBuildersConfig)
            {
                return new BuildResult { type = Type.ShowMeMissingBuilders, missingBuildersConfig = missingBuildersConfig };
            }
        }

        [Inject]
        public IBuildingSpriteHelper _buildingSpriteHelper { protected get; set; }

        public abstract void Configure(NodePath nodePath);

        protected void HandleCloseButtonClicked()
        {
            Dismiss(BuildResult.None());
        }

        protected override bool HandleBackButton()
        {
            // Back is treated exactly like a tap on close, so it also ends the dialog with None.
            HandleCloseButtonClicked();
            return true;
        }
    }
}
