using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Keeps a body flying at the speed it had when launched, until stopped.
    /// </summary>
    public class MaintainSpeedBehaviour : MonoBehaviour
    {
        private Rigidbody2D _body;
        private bool _isMaintaining;
        private float _speed = -1f;

        private void Awake()
        {
            _body = GetComponent<Rigidbody2D>();
        }

        /// <summary>
        /// Forgets the kept speed; the first physics step after the launch takes the new one.
        /// </summary>
        public void Invalidate()
        {
            _speed = -1f;
            _isMaintaining = true;
        }

        public void Stop()
        {
            _isMaintaining = false;
        }

        private void FixedUpdate()
        {
            if (!_isMaintaining || _body == null)
            {
                return;
            }
            if (_speed < 0f)
            {
                _speed = _body.velocity.magnitude;
            }
            else if (_body.velocity.sqrMagnitude > 0f)
            {
                _body.velocity = _body.velocity.normalized * _speed;
            }
        }
    }
}
