using System;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// The companion beside the cannon. It ducks while the aim points its way.
    /// </summary>
    public class CompanionCharacter : MonoBehaviour
    {
        public bool IsDucking
        {
            get { throw new NotImplementedException("J22"); }
            set { throw new NotImplementedException("J22"); }
        }
    }
}
