/*
 * Shows a Google Play login button on Android when the feature flag is on. It polls the social
 * identity service every frame to keep the label and interactivity in step with the login state.
 * Setup must run first, because the show method reads both injected fields.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using alsanor.spiritbubbles;

public class GooglePlayLoginButton : MonoBehaviour
{
    public Button googlePlayLoginButton;
    public TextMeshProUGUI googlePlayLoginLabel;

    private FeatureFlags _featureFlags;
    private ISocialIdentityService _socialIdentityService;

    public void Setup(FeatureFlags featureFlags, ISocialIdentityService socialIdentityService)
    {
        this._featureFlags = featureFlags;
        this._socialIdentityService = socialIdentityService;
    }

    /// <summary>
    /// Calls are compiled out of builds that do not define UNITY_ANDROID.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_ANDROID")]
    public void ShowGooglePlayButtonIfEnabled()
    {
        if (_featureFlags.googlePlayOnFirstScreen)
        {
            gameObject.SetActive(true);

            googlePlayLoginButton.onClick.AddListener(() =>
            {
                _socialIdentityService.Login();
            });

            StartCoroutine(UpdateGooglePlayButtonRoutine());
        }
    }

    private void UpdateGooglePlayButton()
    {
        LoginState loginState = _socialIdentityService.LoginState;
        googlePlayLoginButton.interactable = loginState != LoginState.LoggingIn;
        if (loginState == LoginState.LoggingIn)
        {
            googlePlayLoginLabel.text = L.Format(LocaKeys.SETTINGS_logging_in);
        }
        else if (loginState == LoginState.LoggedIn)
        {
            // Deactivating the object also stops this polling coroutine, which otherwise loops
            // forever.
            gameObject.SetActive(false);
        }
        else
        {
            googlePlayLoginLabel.text = L.Format(LocaKeys.SETTINGS_login);
        }
    }

    private IEnumerator UpdateGooglePlayButtonRoutine()
    {
        while (true)
        {
            UpdateGooglePlayButton();
            yield return null;
        }
    }
}
