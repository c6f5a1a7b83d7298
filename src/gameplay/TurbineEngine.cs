/*
 * Creates, unclogs and removes pooled turbine behaviours, finding each one through its
 * TurbineData. Flame triggers dispatch OnBubblePassedTurbineSignal. Awake relays that to
 * GridNodePassedTurbineSignal, which TurbineController listens to. OnTurbineFall switches every
 * listed turbine to its falling force.
 */
using System.Collections.Generic;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface ITurbineEngine
    {
        Signal<GridNodeData> GridNodePassedTurbineSignal { get; }
        void OnTurbineFall(List<TurbineData> turbines);
        void Create(TurbineData turbine);
        void Destroy(TurbineData turbine);
        void Unclog(TurbineData turbine);
    }

    public class TurbineEngine : BaseEngine, ITurbineEngine
    {
        public Signal<GridNodeData> GridNodePassedTurbineSignal { get; private set; }
        public TurbinePool pool;

        /// <summary>
        /// This field is public because TurbineFlameTrigger dispatches on it directly. Only the
        /// interface signal is exposed to listeners.
        /// </summary>
        public Signal<GridNodeData> OnBubblePassedTurbineSignal = new Signal<GridNodeData>();

        public TurbineEngine()
        {
            GridNodePassedTurbineSignal = new Signal<GridNodeData>();
        }

        private void Awake()
        {
            OnBubblePassedTurbineSignal.AddListener(HandleBubblePassedTurbine);
        }

        /// <summary>
        /// Both grid nodes must already have behaviours. The data is attached before ConnectBubble,
        /// because ConnectBubble reads the turbine's data.
        /// </summary>
        public void Create(TurbineData turbine)
        {
            var turbineBehaviour = pool.Spawn(transform);

            var connectedBubbleBehaviour = GetBehaviourFromData<GridNodeBehaviour>(turbine.connectedGridNode);
            var cloggingBubbleBehaviour = GetBehaviourFromData<GridNodeBehaviour>(turbine.cloggingGridNode);
            
            turbineBehaviour.transform.position = connectedBubbleBehaviour.transform.position;
            AttachBehaviourToData(turbine, turbineBehaviour);

            turbineBehaviour.ConnectBubble(connectedBubbleBehaviour, cloggingBubbleBehaviour);
            // Set after connecting, but it must be in place before the flame trigger is activated
            // at the start of a flight.
            turbineBehaviour.turbineFlameTrigger.SetTurbineEngine(this);
        }

        public void Destroy(TurbineData turbine)
        {
            var turbineBehaviour = GetBehaviourFromData<TurbineBehaviour>(turbine);
            
            // Disconnecting first means the instance goes back to the pool with no joints and no
            // running flight.
            turbineBehaviour.Disconnect();
            pool.Despawn(turbineBehaviour);
        }

        public void Unclog(TurbineData turbineData)
        {
            TurbineBehaviour turbineBehaviour = GetBehaviourFromData<TurbineBehaviour>(turbineData);
            turbineBehaviour.UnclogTurbine();
        }

        private void HandleBubblePassedTurbine(GridNodeData data)
        {
            GridNodePassedTurbineSignal.Dispatch(data);
        }

        public void OnTurbineFall(List<TurbineData> turbines)
        {
            foreach(var turbineData in turbines)
            {
                var turbine  = GetBehaviourFromData<TurbineBehaviour>(turbineData);
                turbine.OnTurbineFall();
            }
        }
    }
}
