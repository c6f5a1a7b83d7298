/*
 * Keeps its GameObject alive across scene loads from the moment it wakes.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.applicationlauncher
{
    public class DontEverDestroy : MonoBehaviour
    {
        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
