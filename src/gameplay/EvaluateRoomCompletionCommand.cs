/*
 * Checks the room at the front of the fire objective's queue. Once every flammable in that room is
 * lit, it explodes all bubbles below the room's delimiter, dequeues the room and opens its
 * delimiter. Only the front room is checked per call, so at most one room advances each time.
 */
namespace alsanor.spiritbubbles.gameplay
{
    public class EvaluateRoomCompletionCommand : BaseNoAllocCommand
    {
        [Inject]
        public FireObjectiveModel _fireObjectiveModel { private get; set; }

        [Inject]
        public IFireObjectiveEngine _fireObjectiveEngine { private get; set; }

        [Inject]
        public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        public void Execute()
        {
            var currentRoom = GetCurrentRoom();
            if (IsRoomComplete(currentRoom))
            {
                _gameplayNoAllocCommands.ExplodeAllBubblesBelowHeightCommand.Execute(currentRoom.delimiter.yPosition);
                MoveToNextRoom();
            }
        }

        private FireObjectiveRoom GetCurrentRoom()
        {
            FireObjectiveRoom currentRoom = null;
            if (_fireObjectiveModel.roomsQueue.Count > 0)
            {
                currentRoom = _fireObjectiveModel.roomsQueue.Peek();
            }
            return currentRoom;
        }

        /// <summary>
        /// Returns false for null, which covers an empty queue; a room with no flammables counts as
        /// complete because the loop never finds an unlit one.
        /// </summary>
        private static bool IsRoomComplete(FireObjectiveRoom room)
        {
            if (room == null)
            {
                return false;
            }
            bool notNull = true;
            foreach (var pair in room.flammables)
            {
                if (!pair.isLit)
                {
                    notNull = false;
                    break;
                }
            }
            return notNull;
        }
        
        private void MoveToNextRoom()
        {
            FireObjectiveRoom room = _fireObjectiveModel.roomsQueue.Dequeue();
            _fireObjectiveEngine.ChangeDelimiterOpenStatus(room.delimiter, true);
        }
    }
}
