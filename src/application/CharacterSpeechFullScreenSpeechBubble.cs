/*
 * Gives the speech root the TextMeshPro label that it splits into pages and types into.
 */
using TMPro;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    public class CharacterSpeechFullScreenSpeechBubble : MonoBehaviour
    {
        public TextMeshProUGUI label;
    }
}
