/*
 * Fireball cannon contract: it can be shown, hidden or told to shoot. It takes drag, tap and
 * per-frame input and raises a fireball shoot request signal.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface IFireballCannonEngine : IBaseEngine
    {
        Signal<FireballCannonEngine.ShootFireballVO> RequestShootFireball { get; }

        void Show();
        void Shoot();
        void Hide();
        void HandleDragInput(Vector2 position, GameplayInputEngine.DragInputState state);
        void HandleTapInput(Vector2 position);
        void HandleUpdate(float dt);
    }
}
