/*
 * Sets up the fire objective. It builds data for each torch and each room delimiter, and groups
 * torches into rooms by height. It queues those rooms on the fire objective model and then hands
 * both VO lists to the fire objective engine. Torch data is also written into the caller's
 * dictionary by config id, so later logic blocks can reach it. The room ranges assume delimiters
 * are listed from lowest to highest y.
 */
using UnityEngine;
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class BuildFireObjectiveCommand : BaseCommand
    {
        #region Dependencies

        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        #endregion

        #region Injected Dependencies

        [Inject] public FireObjectiveModel _fireObjectiveModel { private get; set; }
        [Inject] public IFireObjectiveEngine _fireObjectiveEngine { private get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Only entries of the dictionary are written; a torch id that repeats overwrites the
        /// earlier entry.
        /// </summary>
        public void Execute(LevelConfig levelConfig, ref Dictionary<int, FireObjectiveFlammableData> createdObjectiveFlammable)
        {
            List<FireObjectiveEngine.CreateFlammableVO> flammablesToCreate = new List<FireObjectiveEngine.CreateFlammableVO>();
            List<FireObjectiveEngine.CreateDelimiterVO> delimitersToCreate = new List<FireObjectiveEngine.CreateDelimiterVO>();

            for (int i = 0; i < levelConfig.torches.Count; i++)
            {
                TorchConfig config = levelConfig.torches[i];
                FireObjectiveFlammableData data = new FireObjectiveFlammableData { isLit = config.isLit };
                createdObjectiveFlammable[config.id] = data;

                flammablesToCreate.Add(new FireObjectiveEngine.CreateFlammableVO { data = data, config = config });
            }

            for (int i = 0; i < levelConfig.torchRoomDelimiters.Count; i++)
            {
                TorchRoomDelimiterConfig config = levelConfig.torchRoomDelimiters[i];
                // Every delimiter starts closed, and its y position is copied from the config
                // transform.
                FireObjectiveDelimiterData data = new FireObjectiveDelimiterData
                {
                    isOpen = false,
                    yPosition = config.transform.pos.y
                };

                delimitersToCreate.Add(new FireObjectiveEngine.CreateDelimiterVO { data = data, config = config });
            }

            // Create actual FireObjectiveRoom logical units
            for (int iDelimiter = 0; iDelimiter < delimitersToCreate.Count; iDelimiter++)
            {
                // One room is made per delimiter, so the number of rooms equals the number of
                // delimiters.
                FireObjectiveRoom room = new FireObjectiveRoom();

                // Assign current delimiter
                room.delimiter = delimitersToCreate[iDelimiter].data;

                // Find interval boundaries depend on index (range y from -float.MaxValue for smallest index)

                // Take the delimiter border of the previous delimiter if this is not the smallest delimiter
                float lowerDelimiterBorder = iDelimiter == 0 ? float.MinValue : delimitersToCreate[iDelimiter - 1].config.transform.pos.y;

                // Take the y position of this delimiter as the upper border
                float upperDelimiterBorder = delimitersToCreate[iDelimiter].config.transform.pos.y;

                // Iterate over flammables and if their y position is contained in the current tresholds,
                // add them to the flammables list
                for (int iFlammable = 0; iFlammable < flammablesToCreate.Count; iFlammable++)
                {
                    FireObjectiveEngine.CreateFlammableVO flammable = flammablesToCreate[iFlammable];
                    // Example: with delimiters at y 5 and 10, the first room takes torches with y
                    // <= 5 and the second takes 5 < y <= 10. A torch at exactly 5 joins the first
                    // room, and a torch at 12 joins no room.
                    bool isContained = lowerDelimiterBorder < flammable.config.transform.pos.y && flammable.config.transform.pos.y <= upperDelimiterBorder;

                    if (isContained)
                    {
                        room.flammables.Add(flammable.data);
                    }
                }

                // Rooms are queued in delimiter list order.
                _fireObjectiveModel.roomsQueue.Enqueue(room);
            }

            _fireObjectiveEngine.CreateFlammables(flammablesToCreate);
            _fireObjectiveEngine.CreateDelimiters(delimitersToCreate);

            // Runs only after the engine has created all torches and delimiters.
            _gameplayNoAllocCommands.SetScrollBlockingLitFireCommand.Execute();
        }

        #endregion
    }
}
