/*
 * Shows a full-screen tutorial speech with one talking character. Configure picks a facing side
 * and character, asks the bubble's label to split the localized text into pages, and chooses the
 * voice sound. It then starts a coroutine that types out the current page one character at a time
 * while a voice loop plays. The continue and back buttons first finish a page that is still
 * typing, then move to the next page; on the last page they set the inherited completion flag.
 * _currentRoutine and _characterTalkingLoop keep the running coroutines so each can be stopped
 * before the page changes.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;
using Random = UnityEngine.Random;

namespace alsanor.spiritbubbles.application
{
    public class CharacterSpeechFullScreenRoot : NonModalTutorialSceneRoot
    {
        /// <summary>
        /// Index 0 is used when the character faces right and index 1 otherwise, so this array and
        /// speechBubbles each need at least two entries.
        /// </summary>
        public CharacterSpeechFullScreenCharactersContainer[] characters;
        public CharacterSpeechFullScreenSpeechBubble[] speechBubbles;

        public Camera uiCamera;

        public Button ci_skipButton;

        // Data members
        public static int CANVAS_Z_INDEX = 500;

        private CharacterSpeechFullScreenCharactersContainer _charactersContainer;
        private CharacterSpeechFullScreenSpeechBubble _speechBubble;

        private string _text;
        private TMP_PageInfo[] _pages; // Offset/length of pages within full text
        private int _pageCount;
        /// <summary>
        /// Zero-based index into _pages of the page being shown; it is advanced only by
        /// RevealNextPageOrDismiss.
        /// </summary>
        private int _currentPageIndex;
        /// <summary>
        /// True while a page is being typed out. HandleContinueButtonClicked uses it to choose
        /// between finishing the page and advancing.
        /// </summary>
        private bool _isRevealingText;
        /// <summary>
        /// The running page reveal, kept so it can be stopped before it is cut short or replaced.
        /// </summary>
        private Coroutine _currentRoutine;

        private TutorialCharacter _tutorialCharacter;

        private Coroutine _characterTalkingLoop;
        private string _characterSoundId;
        private int _characterSoundVariations;

        public GooglePlayLoginButton googlePlayLoginButton;
        [Inject]
        public FeatureFlags _featureFlags { private get; set; }
        [Inject]
        public ISocialIdentityService _socialIdentityService { private get; set; }

        public struct Data
        {
            public CharacterType characterType;
            public string speechKey;
            public bool isFacingRight;
            public SpineCharacterWrapper spineCharacter;
        }

        /// <summary>
        /// The steps run in this order because each reads what an earlier one set: the direction
        /// picks the container and bubble, the character is taken from that container, and the
        /// pages are laid out with that bubble's label.
        /// </summary>
        public void Configure(Data data)
        {
            ci_skipButton.gameObject.SetActive(false);

            ConfigureDirection(data);
            ConfigureTalkingCharacter(data);
            PrepareTextInfo(data);
            ConfigureCharacterSound(data);

            googlePlayLoginButton.gameObject.SetActive(false);
            // The login button is shown only for the welcome intro speech; every other speech
            // keeps it hidden.
            if (data.speechKey == LocaKeys.TUTORIAL_speech_welcome_intro)
            {
                googlePlayLoginButton.Setup(_featureFlags, _socialIdentityService);
                googlePlayLoginButton.ShowGooglePlayButtonIfEnabled();
            }

            // The reveal starts last because it reads the character, bubble, pages and sound that
            // the steps above set.
            _currentRoutine = StartCoroutine(RevealCurrentPage());
        }

        /// <summary>
        /// Hides every container and bubble, then turns on only the chosen container. The bubble
        /// stays hidden until RevealCurrentPage activates it after its delay.
        /// </summary>
        void ConfigureDirection(Data data)
        {
            foreach (var charactersContainer in characters)
                charactersContainer.gameObject.SetActive(false);
            foreach (var bubble in speechBubbles)
                bubble.gameObject.SetActive(false);
            if (data.isFacingRight)
            {
                _charactersContainer = characters[0];
                _speechBubble = speechBubbles[0];
            }
            else
            {
                _charactersContainer = characters[1];
                _speechBubble = speechBubbles[1];
            }
            _charactersContainer.gameObject.SetActive(true);
        }


        /// <summary>
        /// Hides all three characters and keeps the one matching the type for RevealCurrentPage to
        /// show. An unsupported type throws before any state is stored. Without a loaded spine
        /// character, the chosen object is used as it is.
        /// </summary>
        void ConfigureTalkingCharacter(Data data)
        {
            _charactersContainer.raccoon.gameObject.SetActive(false);
            _charactersContainer.crocodile.gameObject.SetActive(false);
            _charactersContainer.pelican.gameObject.SetActive(false);

            TutorialCharacter tutorialCharacter = null;

            switch (data.characterType)
            {
                case CharacterType.Crocodile:
                    tutorialCharacter = _charactersContainer.crocodile;
                    break;
                case CharacterType.Raccoon:
                    tutorialCharacter = _charactersContainer.raccoon;
                    break;
                case CharacterType.Pelican:
                    tutorialCharacter = _charactersContainer.pelican;
                    break;
                default:
                    throw new UnityException("Showing CharacterSpeechRoot with unsupported type: " + data.characterType);
            }

            if (data.spineCharacter != null)
            {
                tutorialCharacter.ConfigureWithCharacter(data.spineCharacter);
            }

            _tutorialCharacter = tutorialCharacter;
        }

        /// <summary>
        /// The bubble's label lays out the whole localized text, and pageInfo records the first and
        /// last character index of each page. The full text is kept so RevealCurrentPage can cut
        /// out one page at a time.
        /// </summary>
        void PrepareTextInfo(Data data)
        {
            var text = L.Format(data.speechKey);
            var textInfo = _speechBubble.label.GetTextInfo(text);
            _text = text;
            _pages = textInfo.pageInfo;
            _pageCount = textInfo.pageCount;
            _currentPageIndex = 0;
        }

        void ConfigureCharacterSound(Data data)
        {
            CharacterType characterType = data.characterType;
            switch (characterType)
            {
                case CharacterType.Crocodile:
                    _characterSoundId = Sounds.Voice.CROCODILE_TALKING;
                    _characterSoundVariations = Sounds.Voice.CROCODILE_TALKING_VARIATIONS;
                    break;
                case CharacterType.Raccoon:
                    _characterSoundId = Sounds.Voice.RACCOON_TALKING;
                    _characterSoundVariations = Sounds.Voice.RACCOON_TALKING_VARIATIONS;
                    break;
                case CharacterType.Pelican:
                    _characterSoundId = Sounds.Voice.PELICAN_TALKING;
                    _characterSoundVariations = Sounds.Voice.PELICAN_TALKING_VARIATIONS;
                    break;
                default:
                    throw new UnityException("Unknown mumble sound for character: " + characterType);
            }
        }
        IEnumerator RevealCurrentPage()
        {
            yield return new WaitForSecondsRealtime(0.15f); // wait for scene animation to complete

            _tutorialCharacter.gameObject.SetActive(true);
            _speechBubble.gameObject.SetActive(true);

            _isRevealingText = true;
            _tutorialCharacter.PlayTalkAnimation();
            PlayCharacterTalkingSound();

            // Example: a page with firstCharacterIndex 40 and lastCharacterIndex 79 has length 79
            // - 40 + 1 = 40, so the label gets Substring(40, 40).
            var currentPageInfo = _pages[_currentPageIndex];
            var currentPageTextLength = currentPageInfo.lastCharacterIndex - currentPageInfo.firstCharacterIndex + 1;
            var currentPageText = _text.Substring(currentPageInfo.firstCharacterIndex, currentPageTextLength);
            _speechBubble.label.text = currentPageText;
            // Forces an immediate layout so that textInfo.characterCount below counts this page's
            // text and not the previous page's text.
            _speechBubble.label.ForceMeshUpdate();

            var totalVisibleCharacters = _speechBubble.label.textInfo.characterCount;
            int counter = 0;
            // Sets visible characters to zero so the page starts empty and is then revealed from
            // the first character on.
            _speechBubble.label.maxVisibleCharacters = counter;

            while (true)
            {
                // A real-time wait ignores Time.timeScale. At 0.028 s per character, a
                // 70-character page takes about 2 s.
                yield return new WaitForSecondsRealtime(0.028f); // about 35 chars per second
                counter = counter + 1;
                // The clamp keeps the count within the page. A page with no visible characters
                // clamps to 0 and leaves the loop after one wait.
                counter = Mathf.Clamp(counter, 0, totalVisibleCharacters);
                _speechBubble.label.maxVisibleCharacters = counter;

                if (counter >= totalVisibleCharacters)
                    break;
            }

            _isRevealingText = false;
            _tutorialCharacter.PlayIdleAnimation();
            StopCharacterTalkingSound();
        }

        /// <summary>
        /// A press during typing only completes the page; the next press advances or dismisses.
        /// </summary>
        protected override void HandleContinueButtonClicked()
        {
            if (_isRevealingText)
                RevealCurrentPageImmediately();
            else
                RevealNextPageOrDismiss();
        }

        /// <summary>
        /// Stops the reveal coroutine so it cannot keep raising maxVisibleCharacters, then shows
        /// every character of the page that is already laid out.
        /// </summary>
        void RevealCurrentPageImmediately()
        {
            _isRevealingText = false;
            _tutorialCharacter.PlayIdleAnimation();

            if (_currentRoutine != null)
                StopCoroutine(_currentRoutine);

            _speechBubble.label.maxVisibleCharacters = _speechBubble.label.textInfo.characterCount;

            StopCharacterTalkingSound();
        }

        void RevealNextPageOrDismiss()
        {
            // With _pageCount 3, the indices are 0, 1 and 2; pressing on index 2 completes the
            // scene, and any earlier index moves on. The bubble is left visible.
            if (_currentPageIndex == _pageCount - 1)
            {
                _isCompleted = true;
                _tutorialCharacter.gameObject.SetActive(false);
            }
            else
            {
                // Stops any leftover reveal so that two coroutines never write the same label.
                if (_currentRoutine != null)
                    StopCoroutine(_currentRoutine);

                _currentPageIndex++;
                _currentRoutine = StartCoroutine(RevealCurrentPage());
            }
        }

        void PlayCharacterTalkingSound()
        {
            _characterTalkingLoop = StartCoroutine(PlayCharacterTalkingSoundRoutine());
        }

        /// <summary>
        /// Loops until stopped. Each pass picks a variation in [0, _characterSoundVariations) (for
        /// example 0, 1 or 2 when there are 3) and waits on the value that PlaySFX returns before
        /// it picks again.
        /// </summary>
        private IEnumerator PlayCharacterTalkingSoundRoutine()
        {
            while (true)
            {
                var globalAudio = AudioEngine.Instance;
                var randomVoiceClipVariation = Random.Range(0, _characterSoundVariations);
                yield return globalAudio.PlaySFX(_characterSoundId, false, randomVoiceClipVariation, 1);
            }
        }

        /// <summary>
        /// Ends the loop so no new clip starts, then fades out the clip that is already playing
        /// over 0.1 s.
        /// </summary>
        void StopCharacterTalkingSound()
        {
            if (_characterTalkingLoop != null)
                StopCoroutine(_characterTalkingLoop);

            AudioEngine.Instance.StopSFXWithFadeOut(_characterSoundId, 0.1f);
        }

        /// <summary>
        /// The back button behaves exactly like continue, so it cannot skip past pages.
        /// </summary>
        public override void OnBackButton()
        {
            HandleContinueButtonClicked();
        }

        /// <summary>
        /// Also sets the UI camera depth to the same value, so this scene's camera renders in the
        /// matching order. ShowCharacterSpeechCommand passes CANVAS_Z_INDEX, which is 500.
        /// </summary>
        public override void SetZIndex(int zIndex)
        {
            base.SetZIndex(zIndex);
            uiCamera.depth = zIndex;
        }
    }
}
