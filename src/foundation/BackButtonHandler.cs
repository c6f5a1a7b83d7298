using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.foundation
{
    /// <summary>
    /// Stack of back-key handlers. The device back key goes to the handler pushed last, unless
    /// input is blocked. The component that reads the key is created with the first push and kept
    /// across scene loads.
    /// </summary>
    public class BackButtonHandler : MonoBehaviour
    {
        private static readonly List<IBackButtonHandler> _handlers = new List<IBackButtonHandler>();
        private static BackButtonHandler _instance;

        public static void PushBackButtonHandler(IBackButtonHandler handler)
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("BackButtonHandler");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<BackButtonHandler>();
            }
            _handlers.Remove(handler);
            _handlers.Add(handler);
        }

        public static void PopBackButtonHandler(IBackButtonHandler handler)
        {
            _handlers.Remove(handler);
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) && _handlers.Count > 0 && !BlockInputEngine.IsAnyBlockInputEngineLocked())
            {
                _handlers[_handlers.Count - 1].OnBackButton();
            }
        }
    }
}
