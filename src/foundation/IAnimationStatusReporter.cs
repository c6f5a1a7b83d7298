using System;
using UnityEngine;

namespace alsanor.spiritbubbles.foundation
{
    /// <summary>
    /// The core idea of this class is to identify when an animation has played.
    /// </summary>
    public interface IAnimationStatusReporter
    {
        /// <summary>
        /// Read-only here; implementers decide when DidAppear becomes true.
        /// </summary>
        Boolean DidAppear { get; }
    }
}
