using TMPro;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles
{
    /// <summary>
    /// Tutorial overlay that highlights a screen rect, optionally with a character's speech and a
    /// pointing hand. With a hand the continue button covers only the highlight, so it completes on
    /// a tap inside it and back does nothing; without one, on a tap anywhere or back.
    /// </summary>
    public class HighlightAreaRoot : NonModalTutorialSceneRoot
    {
        public RectTransform hand;
        // One speech label per CharacterSpeechPanelLocation, in the order of that enum.
        public TextMeshProUGUI[] speechLabels;

        private Data _data;

        public class Data
        {
            public Rect highlightRect;
            public HighlightShape shape;
            public bool hasCharacter;
            public CharacterType characterType;
            public string speechKey;
            public CharacterSpeechPanelLocation speechPanelLocation;
            public bool hasHand;
            // Position of the hand inside the highlight, as a fraction of its width and height.
            public Vector2 handPosition;
            public float handAngle;

            /// <summary>
            /// The highlight is the screen rect scaled about its center.
            /// </summary>
            public Data SetupHighlightArea(Rect screenRect, float scale, HighlightShape highlightShape)
            {
                Vector2 size = screenRect.size * scale;
                highlightRect = new Rect(screenRect.center - size * 0.5f, size);
                shape = highlightShape;
                return this;
            }

            public Data SetupCharacter(CharacterType character, string speech, CharacterSpeechPanelLocation location)
            {
                hasCharacter = true;
                characterType = character;
                speechKey = speech;
                speechPanelLocation = location;
                return this;
            }

            public Data SetupHand(Vector2 positionInHighlight, float angle = 0f)
            {
                hasHand = true;
                handPosition = positionInHighlight;
                handAngle = angle;
                return this;
            }

            public Data SetupHandInCenter(float angle = 0f)
            {
                return SetupHand(new Vector2(0.5f, 0.5f), angle);
            }
        }

        public void Configure(Data data)
        {
            _data = data;

            hand.gameObject.SetActive(data.hasHand);
            if (data.hasHand)
            {
                Rect area = data.highlightRect;
                hand.position = new Vector3(area.x + area.width * data.handPosition.x, area.y + area.height * data.handPosition.y, 0f);
                hand.localRotation = Quaternion.Euler(0f, 0f, data.handAngle);
                RectTransform continueArea = continueButton.transform as RectTransform;
                continueArea.position = area.center;
                continueArea.sizeDelta = area.size;
            }

            for (int i = 0; i < speechLabels.Length; i++)
            {
                bool isShown = data.hasCharacter && i == (int)data.speechPanelLocation;
                speechLabels[i].gameObject.SetActive(isShown);
                if (isShown)
                {
                    speechLabels[i].text = LocalizationService.Instance.Localize(data.speechKey);
                }
            }
        }

        public override void OnBackButton()
        {
            if (!_data.hasHand)
            {
                base.OnBackButton();
            }
        }
    }
}
