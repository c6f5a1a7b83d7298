/*
 * Holds the three tutorial characters of one facing direction, so the speech root can show exactly
 * one of them.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    public class CharacterSpeechFullScreenCharactersContainer : MonoBehaviour
    {
        public TutorialCharacter raccoon;
        public TutorialCharacter crocodile;
        public TutorialCharacter pelican;
    }
}
