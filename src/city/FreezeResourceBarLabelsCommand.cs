/*
 * Freezes the amount labels of the shared resource bar engine; UnfreezeResourceBarLabelsCommand
 * makes the matching unfreeze call.
 */
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class FreezeResourceBarLabelsCommand : BaseCommand
    {
        [Inject]
        public AuxEnginesHolder _auxEnginesHolder { private get; set; }

        public void Execute()
        {
            _auxEnginesHolder.resourceBarEngine.FreezeDisplayAmountLabels();
        }
    }
}
