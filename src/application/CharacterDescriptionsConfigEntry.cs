/*
 * Pairs a character type with its tutorialSpeechSpineCharacterId string.
 */
namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class CharacterDescriptionsConfigEntry
    {
        public CharacterType characterType;
        public string tutorialSpeechSpineCharacterId;
    }
}
