using System;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Adds the lives that come due over time.
    /// </summary>
    public class LivesController : BaseController
    {
        [Inject] public ITimerServiceEngine _timerServiceEngine { private get; set; }
        [Inject] public UserDataModel _userDataModel { private get; set; }
        [Inject] public ConfigService _configService { private get; set; }
        [Inject] public CommandFactory _commandFactory { private get; set; }

        protected override void OnPostConstruct()
        {
            _timerServiceEngine.perSecondUpdateSignal.AddListener(TimerTick);
        }

        protected override void OnDeconstruct()
        {
            _timerServiceEngine.perSecondUpdateSignal.RemoveListener(TimerTick);
        }

        /// <summary>
        /// Each life that came due is stamped with its due time, so lives missed while the game
        /// was closed are all added and the next one stays on the same schedule.
        /// </summary>
        private void TimerTick(DateTime utcNow)
        {
            if (_userDataModel.inventory == null)
            {
                return;
            }
            LivesModel livesModel = _userDataModel.inventory.livesModel;
            LivesConfig livesConfig = _configService.GetConfig<LivesConfig>();
            while (!livesConfig.IsFull(livesModel) && livesModel.nextIncrementTime <= utcNow)
            {
                _commandFactory.Get<AddLiveCommand>().Execute(livesModel.nextIncrementTime);
            }
        }
    }
}
