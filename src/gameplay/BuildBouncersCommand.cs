/*
 * Builds a level's bouncers from its config. Each plain bouncer goes straight to the injected
 * bouncers engine. String bouncers are all created first and only then linked in a second pass,
 * because a bouncer's referenceId may name one that comes later in the list. Each link is recorded
 * on both nodes, in their adjacency sets and their connection lists, and is then handed to the
 * engine.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class BuildBouncersCommand : BaseCommand
    {
        #region Dependencies

        [Inject]
        public IBouncersEngine _bouncersEngine {private get; set;}

        #endregion

        #region Public Methods

        /// <summary>
        /// Plain bouncers are built before string bouncers, and the two lists are independent, so
        /// neither step reads the other's results.
        /// </summary>
        public void Execute(LevelConfig levelConfig)
        {
            BuildBouncers(levelConfig.bouncers);
            BuildStringBouncers(levelConfig.stringBouncers);
        }

        #endregion

        #region Private Methods

        private void BuildBouncers(List<BouncerConfig> bouncers)
        {
            for (int i = 0; i < bouncers.Count; i++)
            {
                BouncerConfig config = bouncers[i];
                // Each bouncer gets a fresh BouncerData paired with its config; nothing here keeps
                // the data after the engine call.
                _bouncersEngine.CreateBouncer(new BouncersEngine.CreateBouncerVO(config, new BouncerData()));
            }
        }

        private void BuildStringBouncers(List<StringBouncerConfig> stringBouncers)
        {
            // Keeps every created VO so the connection pass can find a bouncer by its config id,
            // including bouncers that appear later in the list.
            var stringBouncersToCreate = new List<BouncersEngine.CreateStringBouncerVO>();
            for (int i = 0; i < stringBouncers.Count; i++)
            {
                StringBouncerConfig config = stringBouncers[i];
                var createStringBouncerVO = new BouncersEngine.CreateStringBouncerVO(config, new StringBouncerData());
                _bouncersEngine.CreateStringBouncer(createStringBouncerVO);
                stringBouncersToCreate.Add(createStringBouncerVO);
            }

            BuildStringBouncerConnections(stringBouncersToCreate);
        }

        private void BuildStringBouncerConnections(List<BouncersEngine.CreateStringBouncerVO> createdStringBouncers)
        {
            for (int i = 0; i < createdStringBouncers.Count; i++)
            {
                BouncersEngine.CreateStringBouncerVO createdStringBouncer = createdStringBouncers[i];
                int referenceId = createdStringBouncer.config.referenceId;
                // A referenceId of -1 means no link, and a bouncer naming its own id is skipped.
                // Any other referenceId must be the id of a string bouncer in this level's list.
                if (referenceId != -1 && referenceId != createdStringBouncer.config.id)
                {
                    BouncersEngine.CreateStringBouncerVO destinationNode = createdStringBouncers.Find((BouncersEngine.CreateStringBouncerVO bouncerToCreate) => { return bouncerToCreate.config.id == referenceId; });
                    // Add returns false when the node is already adjacent, as a set does for an
                    // element it holds. Example: A references B and B references A. A's pass links
                    // both; B's pass finds A already adjacent, so no second connection is made.
                    // The && stops after the first failed Add.
                    bool success = createdStringBouncer.data.adjacentBouncers.Add(destinationNode.data) && destinationNode.data.adjacentBouncers.Add(createdStringBouncer.data);
                    if (success)
                    {
                        //Create connection
                        var strinBouncerConnection = new StringBouncerConnectionData();
                        strinBouncerConnection.node1 = createdStringBouncer.data;
                        strinBouncerConnection.node2 = destinationNode.data;

                        // The same connection object is stored on both ends, so either node can
                        // reach it.
                        createdStringBouncer.data.connections.Add(strinBouncerConnection);
                        destinationNode.data.connections.Add(strinBouncerConnection);

                        _bouncersEngine.CreateStringBouncerConnection(strinBouncerConnection);
                    }
                }
            }
        }

        #endregion

    }
}
