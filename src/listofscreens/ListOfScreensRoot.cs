/*
 * Scene root exposing the screen list's UI: a camera, close and screenshot-all buttons, a vertical
 * content container and prefabs.
 */
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.listofscreens
{
    public class ListOfScreensRoot: SceneRoot
    {
        public Camera uiCamera;
        public Button closeButton;
        public Button screenShotAllButton;
        public VerticalLayoutGroup content;
        public Button buttonPrefab;
        public Text labelPrefab;
    }
}
