/*
 * Creates each pigeon house from config. Its five bubble slots are filled from bubbles already in
 * the reference map, and each linked bubble gets a reference back to its house. The house's camera
 * scroll offset is copied, the engine places it at its grid cell, and the model records it. Idle
 * animations then start for the house the model reports as lowest, if any.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class BuildPigeonHouseCommand : BaseCommand
    {
        #region Dependencies

        [Inject] public IPigeonHouseEngine _pigeonHouseEngine { private get; set; }
        [Inject] public PigeonHouseModel _pigeonHouseModel { private get; set; }

        #endregion

        public void Execute(LevelConfig levelConfig, LevelElementsReferenceMapping referenceMap)
        {
            for (int i = 0; i < levelConfig.pigeonHouses.Count; i++)
            {
                PigeonHouseConfig houseConfig = levelConfig.pigeonHouses[i];

                PigeonHouseData houseData = new PigeonHouseData();

                // Assign all bubbles at their correct positions
                for (int iPos = 0; iPos < 5; iPos++)
                {
                    // Slots 0 to 4 are cast to PigeonHouseBubblePosition, so houseConfig.bubbles
                    // needs at least five entries. An entry of -1 leaves its slot null.
                    houseData.SetBubble((PigeonHouseBubblePosition)iPos, SetupBubbleDataFromReference(houseConfig.bubbles[iPos], houseData, referenceMap));
                }

                houseData.cameraScrollOffset = houseConfig.cameraScrollOffset;


                _pigeonHouseEngine.CreateHouse(houseData, houseConfig.gridX, houseConfig.gridY);
                _pigeonHouseModel.pigeonHouses.Add(houseData);
            }

            if (_pigeonHouseModel.LowestPigeonHouse != null)
            {
                // Only the single house the model reports as lowest starts its idle animations
                // here.
                _pigeonHouseEngine.ActivatePigeonIdleAnimations(_pigeonHouseModel.LowestPigeonHouse);
            }
        }

        /// <summary>
        /// Works with reference id of -1 aswell
        /// </summary>
        /// <returns>null or the BubbleData found at given reference in the ReferenceMap.</returns>
        private BubbleData SetupBubbleDataFromReference(int reference, PigeonHouseData pigeonHouse, LevelElementsReferenceMapping referenceMap)
        {
            // Any reference other than -1 is looked up in createdBubbles, which is keyed by the
            // bubble's position in the level's bubble list.
            BubbleData bubbleData = reference == -1 ? null : referenceMap.createdBubbles[reference];

            if (bubbleData != null)
            {
                bubbleData.pigeonHouse = pigeonHouse;
            }

            return bubbleData;
        }
    }
}
