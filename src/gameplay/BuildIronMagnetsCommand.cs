/*
 * Creates each configured iron magnet. Its state, strength and radius are copied into new data,
 * the magnet engine places it at the config position in 2D, and the data is added to the iron
 * magnet model's list.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class BuildIronMagnetsCommand : BaseCommand
    {
        #region Dependencies

        [Inject] public IronMagnetModel _ironMagnetModel { private get; set; }
        [Inject] public IIronMagnetEngine _ironMagnetEngine { private get; set; }

        #endregion

        public void Execute(LevelConfig levelConfig)
        {
            for (int i = 0; i < levelConfig.ironMagnets.Count; i++)
            {
                IronMagnetConfig ironMagnetConfig = levelConfig.ironMagnets[i];
                CreateIronMagnet(ironMagnetConfig);
            }
        }

        private void CreateIronMagnet(IronMagnetConfig ironMagnetConfig)
        {
            IronMagnetData ironMagnetData = new IronMagnetData();
            ironMagnetData.state = ironMagnetConfig.state;
            ironMagnetData.strength = ironMagnetConfig.strength;
            ironMagnetData.radius = ironMagnetConfig.radius;

            // Casting the Vector3 to Vector2 drops its z component, so only x and y reach the
            // engine.
            _ironMagnetEngine.CreateMagnet(ironMagnetData, (Vector2)ironMagnetConfig.transform.pos.ToVector3());
            _ironMagnetModel.ironMagnets.Add(ironMagnetData);
        }
    }
}
