/*
 * Shows the modal that appears before a city level starts. Configure fills the title, objective
 * icon, reward panels, Facebook panel, boost shop and Google Play button from a Data value and the
 * injected models, then applies tutorial restrictions and highlight animations. Play, close and
 * the back button dismiss the dialog with Start or Close. A horizontal drag moves the dialog with
 * the pointer and, past a threshold, dismisses it with SlideToNext or SlideToPrevious. The open
 * animation reads the appearance mode and tier path that Configure stores, and the drag limits
 * depend on the next and previous flags it stores.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

using System.Collections.Generic;

using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay;
using alsanor.spiritbubbles.gameplay.config;
using Assets.Scripts.Application.Social.Facebook;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
  public class CityStartLevelDialogRoot : AnimatedModalSceneRoot<CityStartLevelDialogRoot.UserAction>, IPointerDownHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
  {
    /// <summary>
    /// Chooses the open animation: either slide variant fades in from a 500-unit horizontal offset,
    /// and None uses the staged default animation.
    /// </summary>
    public enum AppearanceMode
    {
      None,
      SlideInFromLeft,
      SlideInFromRight,
    }

    public enum UserAction
    {
      Close,
      Start,
      SlideToNext,
      SlideToPrevious
    }

    /// <summary>
    /// Holds everything Configure needs. oneTimeRewards must hold at least one entry when the tiers
    /// feature is locked, and resourceRewardTypes must not be null.
    /// </summary>
    public struct Data
    {
      public NodePath nodePath;
      public ObjectiveType objective;
      public int currentTier;
      public bool areAllTiersBeaten;
      public List<LevelTierRewards> oneTimeRewards;
      public List<Resource.Type> resourceRewardTypes;
      public Dictionary<int, BuilderTierConfig> buildersPresence;
      public string CI_levelToLaunchName;
      public AppearanceMode appearanceMode;
      public bool hasNextLevel;
      public bool hasPreviousLevel;
      public StartLevelDialogHighlightData highlightData;
    }

    /// <summary>
    /// Both factors are fractions of Screen.width. A blocked drag can move at most 20% of the
    /// width, and a drag must pass 35% of the width to slide to another level.
    /// </summary>
    private const float BLOCKED_SLIDE_DISTANCE_FACTOR = 0.2f;
    private const float SLIDE_OUT_TRESHOLD_FACTOR = 0.35f;

    public GooglePlayLoginButton googlePlayLoginButton;
    public CanvasScaler canvasScaler;
    public TextMeshProUGUI titleLabel;
    public TextMeshProUGUI CI_levelToLaunchLabel;
    public ObjectiveDescriptionsConfig objectiveDescriptionsConfig;
    public Image objectiveIcon;
    public Button closeButton;
    public Button playButton;
    public EpisodeRewardsPanel rewardsPanel;
    public GameObject resourceRewardsPanel;
    public ResourceListPanel resourceRewardsList;
    public Camera uiCamera;
    public FacebookPanel facebookPanel;
    public BaseBoostShopPanel boostShopPanelA;
    public BaseBoostShopPanel boostShopPanelB;

    [Header("Animation")]
    public CanvasGroup titleCanvasGroup;
    public CanvasGroup playButtonCanvasGroup;
    public Image boostPaperImage;
    public Image whitePaperImage;
    public TextMeshProUGUI rewardsHeadlineText;
    public TextMeshProUGUI masteredText;

    /// <summary>
    /// Set from Data in Configure and read by CreateOpenSequence.
    /// </summary>
    private AppearanceMode _appearanceMode;

    [Inject]
    public CityModel _cityModel { private get; set; }
    [Inject]
    public IResourceDescriptionConfig _resourceDescriptionConfig
    {
      private get;
      set;
    }
    [Inject]
    public UserDataModel _userDataModel
    {
      private get;
      set;
    }

    [Inject]
    public IFacebookService _facebookService
    {
      private get;
      set;
    }

    [Inject]
    public FacebookModel _facebookModel
    {
      private get;
      set;
    }

    [Inject]
    public FeatureFlags _featureFlags
    {
      protected get;
      set;
    }
    [Inject]
    public CommandFactory _commandFactory
    {
      private get;
      set;
    }
    [Inject]
    public ISocialIdentityService _socialIdentityService
    {
      private get;
      set;
    }

    public override void OnPostConstruct()
    {
      closeButton.AddClickListener(HandleCloseButtonClicked);
      playButton.AddClickListener(HandlePlayButtonClicked);
    }

    private bool _hasNextLevel;
    private bool _hasPreviousLevel;

    private void HandleCloseButtonClicked()
    {
      Dismiss(UserAction.Close);
    }

    private void HandlePlayButtonClicked()
    {
      Dismiss(UserAction.Start);
    }

    public void Configure(Data data)
    {
      _appearanceMode = data.appearanceMode;
      _hasNextLevel = data.hasNextLevel;
      _hasPreviousLevel = data.hasPreviousLevel;
      // The daily model is read even when the feature is off, because its objective is passed to
      // the rewards panel either way.
      DailyChallengeModel dailyModel = _userDataModel.GetInventory ().GetDailyChallengeModel ();
      var isDailyChallenge = _featureFlags.dailyChallenge && this._userDataModel.progress.IsFeatureUnlocked(UnlockableFeatures.DAILY_CHALLENGE) && dailyModel.IsActive ();
      // The level counts as daily only if the challenge is running and this node is still among
      // its remaining nodes.
      var isGoingToBeDaily = isDailyChallenge && dailyModel.remainingNodes.Contains (data.nodePath);
      titleLabel.text = L.Format(LocaKeys.CITY_start_level_level_label, LevelNodeNameHelper.GetNumber(data.nodePath, _cityModel.cityConfig));
      objectiveIcon.sprite = objectiveDescriptionsConfig.GetConfig(data.objective).menuIcon;
      rewardsPanel.Configure(data.oneTimeRewards, data.buildersPresence, data.currentTier, data.areAllTiersBeaten, isGoingToBeDaily, dailyModel.objective);
      // The panel is hidden when no resource rewards are given, and SetupForTutorial may hide it
      // again afterwards.
      resourceRewardsPanel.SetActive(data.resourceRewardTypes.Count > 0);
      resourceRewardsList.UpdateWithResourceTypes(data.resourceRewardTypes, _resourceDescriptionConfig);
      ConfigureFacebookPanels (data);

      // Only these three boosts are mapped, so every non-None BoostType value needs an entry here,
      // or the lookup in the loop below throws KeyNotFoundException.
      var boostUnlocked = new Dictionary<BoostType, bool>
      {
        {BoostType.RemoveHinge, this._userDataModel.progress.IsFeatureUnlocked(UnlockableFeatures.REMOVE_HINGE_BOOST)},
        {BoostType.Fireball, this._userDataModel.progress.IsFeatureUnlocked(UnlockableFeatures.FIREBALL_BOOST)},
        {BoostType.BombRush, this._userDataModel.progress.IsFeatureUnlocked(UnlockableFeatures.BOMB_RUSH_BOOST)},
      };

      var boostTypes = EnumUtils.GetValues<BoostType>();
      boostTypes.Remove(BoostType.None);

      // Unlocked boosts get level 0, and locked ones get the level at which they unlock, taken
      // from GetBoostUnlockLevelCommand.
      var boostLevels = new Dictionary<BoostType, int>();
      foreach (var boostType in boostTypes)
      {
        boostLevels[boostType] = boostUnlocked[boostType] ? 0 : _commandFactory.Get<GetBoostUnlockLevelCommand>().Execute(boostType).level;
      }

      // The feature flag picks exactly one of two shop panels, and only the active one is set up
      // and wired to the boost click handler.
      var ab = _featureFlags.singlePreGameBoostShop;
      boostShopPanelA.gameObject.SetActive(!ab);
      boostShopPanelB.gameObject.SetActive(ab);
      if (ab)
      {
        boostShopPanelB.Setup(_userDataModel.GetInventory(), GetRecommendedBoost(data.objective), boostUnlocked, boostLevels);
        boostShopPanelB.boostClickedSignal.AddListener(HandleBoostButtonClicked);
      }
      else
      {
        boostShopPanelA.Setup(_userDataModel.GetInventory(), GetRecommendedBoost(data.objective), boostUnlocked, boostLevels);
        boostShopPanelA.boostClickedSignal.AddListener(HandleBoostButtonClicked);
      }

      if (masteredText)
      {
        masteredText.gameObject.SetActive(data.areAllTiersBeaten);
      }

      // Runs after the normal rewards setup so it can override it. Highlights come after it so
      // their activeSelf checks see the final visibility.
      SetupForTutorial(data);
      SetupHighlights(data.highlightData);

      CI_levelToLaunchLabel.gameObject.SetActive(false);
      // Stored for boost shop tracking and for the particle timing in the open animation.
      _tierPath = new TierPath(data.nodePath, data.currentTier);

      if(googlePlayLoginButton)
      {
          // Hidden first, and the button itself then decides whether to show again.
          googlePlayLoginButton.gameObject.SetActive ( false );
          googlePlayLoginButton.Setup(_featureFlags, _socialIdentityService);
          googlePlayLoginButton.ShowGooglePlayButtonIfEnabled();
      }
    }

    /// <summary>
    /// Starts the looping highlight only on items that are currently active and carry a
    /// CityStartLevelItemHighlightBehaviour. A null resource list or a false flag skips that group.
    /// </summary>
    private void SetupHighlights(StartLevelDialogHighlightData highlightData)
    {
      if (highlightData.resources != null)
      {
        foreach (var resource in highlightData.resources)
        {
          var transform = resourceRewardsList.TransformForElementOfResourceType(resource);
          if (transform && transform.gameObject.activeSelf)
          {
            var highlightBehaviour = transform.GetComponent<CityStartLevelItemHighlightBehaviour>();
            if (highlightBehaviour)
            {
              highlightBehaviour.PlayHighlightAnimation();
            }
          }
        }
      }

      if (highlightData.builders)
      {
        foreach (var reward in rewardsPanel.entries)
        {
          if (reward.builderIcon.gameObject.activeSelf)
          {
            var highlightBehaviour = reward.builderIcon.GetComponent<CityStartLevelItemHighlightBehaviour>();
            if (highlightBehaviour)
            {
              highlightBehaviour.PlayHighlightAnimation();
            }
          }
        }
      }

      if (highlightData.dailyChallenge)
      {
        foreach (var reward in rewardsPanel.entries)
        {
          if (reward.dailyChallengeItemIcon.gameObject.activeSelf)
          {
            var highlightBehaviour = reward.dailyChallengeItemIcon.GetComponent<CityStartLevelItemHighlightBehaviour>();
            if (highlightBehaviour)
            {
              highlightBehaviour.PlayHighlightAnimation();
            }
          }
        }
      }
    }

    /// <summary>
    /// Opens the boost shop dialog for the clicked boost, tagging the flow with "start_level" and
    /// the current tier path.
    /// </summary>
    private void HandleBoostButtonClicked(BoostType boostType)
    {
      _commandFactory.Get<ShowModalDialogCommand<BoostShopDialogRoot, BoostShopDialogRoot.UserAction>>().ExecuteAsync(r => r.SetupWithNewTrackingFlow(boostType, false, "start_level", _tierPath), null);
    }

    /// <summary>
    /// Picks one boost to recommend, in priority order: Fireball for balloon or collectible
    /// objectives, BombRush for pigeon houses, otherwise RemoveHinge, each only if unlocked. For
    /// example, a PigeonHouse level with BombRush locked but RemoveHinge unlocked gets RemoveHinge,
    /// and with none unlocked the result is None.
    /// </summary>
    private BoostType GetRecommendedBoost(ObjectiveType objective)
    {
      var boost = BoostType.None;
      if (_userDataModel.progress.IsFeatureUnlocked(UnlockableFeatures.FIREBALL_BOOST) && (objective == ObjectiveType.Balloon || objective == ObjectiveType.Collectibles))
      {
        boost = BoostType.Fireball;
      }
      else if (_userDataModel.progress.IsFeatureUnlocked(UnlockableFeatures.BOMB_RUSH_BOOST) && objective == ObjectiveType.PigeonHouse)
      {
        boost = BoostType.BombRush;
      }
      else if (_userDataModel.progress.IsFeatureUnlocked(UnlockableFeatures.REMOVE_HINGE_BOOST))
      {
        boost = BoostType.RemoveHinge;
      }
      return boost;
    }

    /// <summary>
    /// Feeds the Facebook panel the player's highscore on this level. The score is 0 when the path
    /// is invalid or when no city or level progress exists yet.
    /// </summary>
    private void ConfigureFacebookPanels (Data data)
    {
      int score = 0;
      if (data.nodePath.IsValid ()) 
      {
        var cityProgress = _userDataModel.progress.GetCityProgress(data.nodePath.city);
        if(cityProgress != null)
        {
          var levelProgress = cityProgress.GetLevelProgress(data.nodePath);
          if(levelProgress != null)
          {
            score = levelProgress.highscore;
          }
        }

      }
        
        FacebookUIDataProvider facebookDataProvider = new FacebookUIDataProvider( 
            this._facebookService, 
            this._facebookModel, 
            this._userDataModel, 
            new FacebookUIScoreData( data.nodePath, score)
        );
        facebookPanel.Configure (facebookDataProvider);
    }

    /// <summary>
    /// Before tiers are unlocked, the rewards panel is reconfigured to show only the first tier's
    /// reward at tier 1, without builders or the daily challenge, and it is marked beaten once the
    /// current tier is above 1. Before resources are unlocked, the resource panel is hidden
    /// regardless of rewards.
    /// </summary>
    private void SetupForTutorial(Data data)
    {
      if (!_userDataModel.progress.IsFeatureUnlocked(UnlockableFeatures.TIERS))
      {
        var oneTimeReward = new List<LevelTierRewards>
        {
          data.oneTimeRewards[0]
        };
        rewardsPanel.Configure(oneTimeReward, new Dictionary<int, BuilderTierConfig>(), currentTier: 1, data.currentTier > 1, false, 0);
      }
      if (!_userDataModel.progress.IsFeatureUnlocked(UnlockableFeatures.RESOURCES))
      {
        resourceRewardsPanel.gameObject.SetActive(false);
      }
    }

    /// <summary>
    /// Per the Conditional attribute, calls to this method only take effect in builds that define
    /// SPIRIT_BUBBLES_CI.
    /// </summary>
    [System.Diagnostics.Conditional("SPIRIT_BUBBLES_CI")]
    private void CI_ShowLevelToLaunchName(string levelName)
    {
      CI_levelToLaunchLabel.gameObject.SetActive(true);
      CI_levelToLaunchLabel.text = string.Format("Will launch: {0}", levelName);
    }

    /// <summary>
    /// Back acts like the close button.
    /// </summary>
    protected override bool HandleBackButton()
    {
      HandleCloseButtonClicked();
      return true;
    }

    public override void SetZIndex(int index)
    {
      base.SetZIndex(index);

      // Keeps the dialog's UI camera depth in step with its stacking index, so a dialog with a
      // higher index draws on top of lower ones.
      uiCamera.depth = index + CANVAS_Z_INDEX_OFFSET;
    }

    #region Drag Handling

    /// <summary>
    /// Only one pointer drives a drag, and events from other pointer ids are ignored until it ends.
    /// </summary>
    private bool _isDragging;
    private int _dragPointerId;

    private TierPath _tierPath;

    public void OnBeginDrag(PointerEventData eventData)
    {
      if (!_isDragging)
      {
        _isDragging = true;
        _dragPointerId = eventData.pointerId;

        // Killing tweens on the transform stops a running snap-back so the drag takes over from
        // the current position.
        canvasGroup.transform.DOKill();
      }
    }

    public void OnDrag(PointerEventData eventData)
    {
      if (_isDragging && eventData.pointerId == _dragPointerId)
      {
        // deltaX is measured from the press position, not from the last frame. When no level
        // exists on that side, the offset is capped at 20% of the screen width: on a 1080-pixel
        // screen, a -540 drag without a next level becomes -216.
        var deltaX = eventData.position.x - eventData.pressPosition.x;
        if (deltaX < 0f && !_hasNextLevel)
        {
          deltaX = Mathf.Max(-BLOCKED_SLIDE_DISTANCE_FACTOR * Screen.width, deltaX);
        }
        if(deltaX > 0f && !_hasPreviousLevel)
        {
          deltaX = Mathf.Min(BLOCKED_SLIDE_DISTANCE_FACTOR * Screen.width, deltaX);
        }
        // Converts screen pixels to canvas units using the reference width; with a 720 reference
        // width, -216 pixels becomes -144 units.
        canvasGroup.transform.localPosition = Vector3.right * deltaX * canvasScaler.referenceResolution.x / Screen.width;
      }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
      if (_isDragging && eventData.pointerId == _dragPointerId)
      {
        var deltaX = eventData.position.x - eventData.pressPosition.x;
        EndDragWithDeltaX(deltaX);
      }
    }

    /// <summary>
    /// A new press during a drag ends the drag as a zero-length one, which snaps the dialog back.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
      if (_isDragging)
      {
        EndDragWithDeltaX(deltaX: 0f);
      }
    }

    /// <summary>
    /// Dragging left beyond 35% of the screen width goes to the next level and dragging right goes
    /// to the previous one, each only if such a level exists; on a 1080-pixel screen the threshold
    /// is 378 pixels. Anything shorter animates back to the centre over 0.1 s.
    /// </summary>
    private void EndDragWithDeltaX(float deltaX)
    {
      
      if (deltaX < -SLIDE_OUT_TRESHOLD_FACTOR * Screen.width && _hasNextLevel)
      {
        Dismiss(UserAction.SlideToNext);
      }
      else if (deltaX > SLIDE_OUT_TRESHOLD_FACTOR * Screen.width && _hasPreviousLevel)
      {
        Dismiss(UserAction.SlideToPrevious);
      }
      else
      {
        canvasGroup.transform.DOLocalMove(Vector3.zero, 0.1f);
      }

      _isDragging = false;
    }

    #endregion

    #region Animation

    /// <summary>
    /// Slide modes fade in and move in from 500 units to the side over 0.2 s, playing the open
    /// sound at the start and starting reward particles as the slide ends. The default path uses
    /// the staged animation and starts particles at 0.2 s plus 0.1 s per tier, so 0.5 s at tier 3.
    /// </summary>
    override protected Sequence CreateOpenSequence()
    {
      Sequence sequence;
      if (_appearanceMode == AppearanceMode.SlideInFromLeft || _appearanceMode == AppearanceMode.SlideInFromRight)
      {
        sequence = DOTween.Sequence()
          .SetRecyclable()
          .SetAutoKill()
          .SetUpdate(true)
          .Insert(0f, canvasGroup.DOFade(0f, 0.2f).From())
          .Insert(0f, canvasGroup.transform.DOLocalMoveX(_appearanceMode == AppearanceMode.SlideInFromLeft ? -500f : 500f, 0.2f).From())
          .InsertCallback(0f, () => AudioEngine.Instance.PlaySFX(Sounds.UI.MENU_OPEN, false, 0, 1f, 1f))
          .InsertCallback(0.2f, () => rewardsPanel.StartParticles());
      }
      else
      {
        sequence = CreateOpenAnimation().InsertCallback(BLOCKED_SLIDE_DISTANCE_FACTOR + _tierPath.tier * 0.1f, () => rewardsPanel.StartParticles());
      }

      return sequence;
    }

    override protected Sequence CreateCloseSequence()
    {
      // For slide dismissals, the dialog fades and moves 1000 units out over 0.1 s, left for next
      // and right for previous; any other action uses the base close animation. Particles stop at
      // the start in both cases.
      var sequence = (userAction == UserAction.SlideToNext || userAction == UserAction.SlideToPrevious)
        ? DOTween.Sequence()
          .SetUpdate(true)
          .SetRecyclable()
          .SetAutoKill()
          .Insert(0f, canvasGroup.DOFade(0f, 0.1f))
          .Insert(0f, canvasGroup.transform.DOLocalMoveX(userAction == UserAction.SlideToNext ? -1000f : 1000f, 0.1f))
        : base.CreateCloseSequence();
      sequence.InsertCallback(0f, () => rewardsPanel.StopParticles());
      return sequence;
    }

    protected override Sequence CreateSuspendSequence()
    {
      // Particles stop as soon as the dialog is suspended and restart 0.3 s into resuming.
      return base.CreateSuspendSequence().InsertCallback(0f, () => rewardsPanel.StopParticles());
    }

    protected override Sequence CreateResumeSequence()
    {
      return base.CreateResumeSequence().InsertCallback(0.3f, () => rewardsPanel.StartParticles());
    }

    /// <summary>
    /// Builds on the base open sequence with From tweens, which animate each element from the given
    /// value back to its current one. Timing: papers at 0 and 0.1 s, title at 0.1 s, rewards
    /// headline, rewards and both shop panels at 0.2 s, and play button and mastered text at 0.4 s.
    /// </summary>
    private Sequence CreateOpenAnimation()
    {
      const float animationDurationContainer = BLOCKED_SLIDE_DISTANCE_FACTOR;
      const float animationDurationTitle = 0.3f;
      const float animationDurationShopB = 0.3f;
      const float animationDurationContinue = 0.3f;

      var animation = base.CreateOpenSequence();
      animation
        .Insert(0f, boostPaperImage.DOFade(0f, 0.1f).From())
        .Insert(0f, boostPaperImage.transform.DOScaleY(0.1f, 0.3f).From().SetEase(Ease.OutBack))
        .Insert(0.1f, whitePaperImage.DOFade(0f, 0.1f).From())
        .Insert(0.1f, whitePaperImage.transform.DOScaleY(0.1f, 0.3f).From().SetEase(Ease.OutBack))
        .Insert(0.1f, titleCanvasGroup.DOFade(0f, 0.3f).From())
        .Insert(0.1f, titleCanvasGroup.transform.DOLocalMoveY(200f, 0.3f).From(true))
        .Insert(animationDurationContainer, DOTween.To(() => rewardsHeadlineText.alpha, (a) => rewardsHeadlineText.alpha = a, 0, animationDurationTitle).From())
        .Insert(animationDurationContainer, rewardsHeadlineText.transform.DOLocalMoveY(100f, animationDurationTitle).From(true))
        .Insert(animationDurationContainer, rewardsPanel.CreateAnimation())
        .Insert(animationDurationContainer, boostShopPanelA.CreateAnimation())
        .Insert(animationDurationContainer, boostShopPanelB.CreateAnimation())
        .Insert(0.4f, playButtonCanvasGroup.DOFade(0f, animationDurationContinue).From())
        .Insert(0.4f, playButtonCanvasGroup.transform.DOLocalMoveY(-100f, 0.3f).From(true))
        ;
      // masteredText is optional, and without it the sequence skips its scale and fade.
      if (masteredText)
      {
        animation
          .Insert(0.4f, masteredText.transform.DOScale(2, animationDurationShopB).From().SetEase(Ease.OutBack))
          .Insert(0.4f, DOTween.To(() => masteredText.alpha, (a) => masteredText.alpha = a, 0, animationDurationShopB).From())
          ;
      }

      return animation;
    }

    #endregion
  }
}
