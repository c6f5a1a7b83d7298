/*
 * Contract for the cannon engine. It exposes shoot and swap requests as signals and takes drag,
 * tap and per-frame input through its handlers. It is told which bubbles to load, swap, recolor or
 * remove, and it sets the lock state, shots-left display, character animation and visibility.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface ICannonEngine : IBaseEngine
    {
        Signal<CannonEngine.ShootBubbleVO> RequestShootBubble { get; }
        Signal RequestSwapBubbles { get; }

        void Load(CannonBubbleData currentBubble, CannonBubbleData nextBubble);
        void RemoveCurrentBubble(CannonBubbleData bubble);
        void Swap(CannonBubbleData currentBubble, CannonBubbleData nextBubble);
        void ChangeBubbleColor(CannonBubbleData bubble);
        void UpdateLock(bool isLocked);
        void HandleDragInput(Vector2 position, GameplayInputEngine.DragInputState state);
        void HandleTapInput(Vector2 position);
        void HandleUpdate(float dt);
        void ShootFireworkBubble(float angle);
        void SetShotsLeftDisplay(int amount);
        void PlayCharacterAnimation(CannonCharacterAnimation animation);
        void Hide();
        void Show();
        BubblesSwapArea.Data GetSwapAreaData();
    }
}
