/*
 * Holds the list of iron magnet data records, which starts empty.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    public class IronMagnetModel
    {
        public List<IronMagnetData> ironMagnets = new List<IronMagnetData>();
    }
}
