/*
 * Pulls a 2D rigidbody toward each active magnet whose radius it is inside, and shows that pull as
 * lightning and tinted particles. FixedUpdate adds up one force per in-range magnet. Each force is
 * scaled by an effect curve over normalized distance and by the magnet's strength. Inside touching
 * range it also raises linear drag, so the body settles on the magnet. Update repeats the same
 * radius test every frame to feed the lightning renderer and a ColorMixer, whose averaged colour
 * tints the particles. MagnetsProvider must be assigned before the first physics or frame step,
 * and Disable switches off only the force, not the visuals.
 */
using UnityEngine;
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class IronMagnetInfluencedBehaviour : MonoBehaviour
    {
        public Rigidbody2D rigidBody2D;
        public AnimationCurve effectCurve;

        public IronMagnetLightningEffectRenderer lightningEffect;
        public ParticleSystem particles;

        private const float FORCE_SCALE = 1300.0f;
        private const float STRENGTH_LIGHT = 1.0f;
        private const float STRENGTH_MEDIUM = 2.0f;
        private const float STRENGTH_HEAVY = 4.0f;
        private const float DEFAULT_LINEAR_DRAG = 0.3f;
        private const float TOUCHING_LINEAR_DRAG = 500.0f;
        private const float TOUCHING_RADIUS = 1.2f;
        private const float TOUCHING_DRAG_INCREASE = 500.0f;

        private readonly Color COLOR_LIGHT = new Color(0.5f, 1.0f, 1.0f);
        private readonly Color COLOR_MEDIUM = new Color(0.5f, 1.0f, 0.5f);
        private readonly Color COLOR_HEAVY = new Color(1.0f, 0.5f, 0.5f);

        /// <summary>
        /// Read at the start of every FixedUpdate and Update, and its list is walked by index. It
        /// must therefore be set, and return a list, before this component first runs.
        /// </summary>
        public IActiveMagnetsProvider MagnetsProvider { get; set; }

        private readonly ColorMixer _colorMixer = new ColorMixer();

        /// <summary>
        /// Cleared only by Disable. While it is false, no force is added and drag falls back to the
        /// default on every physics step.
        /// </summary>
        private bool _isEnabled = true;

        private void FixedUpdate()
        {
            List<IronMagnetBehaviour> magnets = MagnetsProvider.ActiveMagnets;
            // Set when any in-range magnet is within TOUCHING_RADIUS. If it stays false, drag is
            // reset below, which also happens when the component is disabled or no magnets are
            // active.
            bool forceInTouchingActive = false;

            if (_isEnabled && magnets.Count > 0)
            {
                Vector3 force = Vector3.zero;
                for (int i = 0; i < magnets.Count; i++)
                {
                    IronMagnetBehaviour magnetBehaviour = magnets[i];
                    IronMagnetData magnetData = magnetBehaviour.data;
                    Vector3 magnetPos = magnetBehaviour.transform.position - transform.position;

                    // cache square distance and square radius
                    float squareDistance = magnetPos.sqrMagnitude;
                    float squareRadius = magnetData.radius * magnetData.radius;

                    if (squareDistance <= squareRadius)
                    {
                        // Normalized distance runs from 0 at the magnet to 1 at the rim. E.g.
                        // distance 2 and radius 4 give 4/16 = 0.25 and sqrt 0.5, so the curve is
                        // read at 0.5; a Heavy magnet then multiplies by 4 and FORCE_SCALE by
                        // 1300.
                        float effect = effectCurve.Evaluate(Mathf.Sqrt(squareDistance / squareRadius));
                        effect *= GetScaleFromStrength(magnetData.strength);

                        // magnetPos points from this body to the magnet, so positive curve values
                        // attract, and the forces of several magnets simply add together.
                        force += (magnetPos.normalized * effect) * FORCE_SCALE;

                        // The comparison is squared, so this means within 1.2 units (1.44
                        // squared). Drag climbs by 500 per second of physics time until it reaches
                        // 500. E.g. with fixedDeltaTime 0.02 it gains 10 per step and can end up
                        // to one step's increment above 500.
                        if (squareDistance < TOUCHING_RADIUS * TOUCHING_RADIUS)
                        {
                            if (rigidBody2D.drag < TOUCHING_LINEAR_DRAG)
                            {
                                rigidBody2D.drag += Time.fixedDeltaTime * TOUCHING_DRAG_INCREASE;
                            }
                            forceInTouchingActive = true;
                        }
                    }
                }
                rigidBody2D.AddForce(force, ForceMode2D.Force);
            }

            if (!forceInTouchingActive)
            {
                rigidBody2D.drag = DEFAULT_LINEAR_DRAG;
            }
        }

        private void Update()
        {
            List<IronMagnetBehaviour> magnets = MagnetsProvider.ActiveMagnets;
            lightningEffect.BeginUpdateData();
            _colorMixer.Reset();

            // Same radius test as FixedUpdate, but it runs whether or not Disable was called.
            for (int i = 0; i < magnets.Count; i++)
            {
                IronMagnetBehaviour magnetBehaviour = magnets[i];
                IronMagnetData magnetData = magnetBehaviour.data;
                Vector3 magnetPos = magnetBehaviour.transform.position - transform.position;

                // cache square distance and square radius
                float squareDistance = magnetPos.sqrMagnitude;
                float squareRadius = magnetData.radius * magnetData.radius;

                if (squareDistance <= squareRadius)
                {
                    Color color = GetColorFromStrength(magnetData.strength);
                    lightningEffect.AddLightning(magnetBehaviour.transform.position, transform.position, color);
                    _colorMixer.AddColor(color);
                }
            }

            // With at least one magnet in range, the particles take the averaged colour and start
            // if they are not already playing. With none in range, they are stopped if not already
            // stopped.
            if (_colorMixer.ColorCount > 0)
            {
                particles.startColor = _colorMixer.MixedColor;
                if (!particles.isPlaying)
                {
                    particles.Play(true);
                }
            }
            else if (_colorMixer.ColorCount <= 0 && !particles.isStopped)
            {
                particles.Stop(true);
            }
        }

        private void OnDestroy()
        {
            // Unity's overloaded null comparison also treats a destroyed renderer as null, so a
            // renderer that is gone or was never assigned is skipped.
            if (lightningEffect != null && lightningEffect.gameObject != null)
            {
                lightningEffect.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Keeps a running per-channel mean of the colours added since the last Reset. Reset only
        /// zeroes the count, but the next AddColor overwrites the stored colour, so an old value
        /// never enters the new mix.
        /// </summary>
        private class ColorMixer
        {
            private Color _color;

            public ColorMixer()
            {
                ColorCount = 0;
            }

            public Color MixedColor { get { return _color; } }

            public int ColorCount { get; private set; }

            public void Reset()
            {
                ColorCount = 0;
            }

            public void AddColor(Color color)
            {
                if (ColorCount <= 0)
                {
                    _color = color;
                }
                else
                {
                    // Incremental average. Adding Light and then Heavy gives r = (0.5·1 + 1.0)/2 =
                    // 0.75, and g and b come out at 0.75 the same way.
                    _color.a = ((_color.a * ColorCount) + color.a) / (ColorCount + 1);
                    _color.r = ((_color.r * ColorCount) + color.r) / (ColorCount + 1);
                    _color.g = ((_color.g * ColorCount) + color.g) / (ColorCount + 1);
                    _color.b = ((_color.b * ColorCount) + color.b) / (ColorCount + 1);
                }

                ColorCount++;
            }
        }

        /// <summary>
        /// An unknown strength logs an error and returns 0, so that magnet adds no force.
        /// </summary>
        private static float GetScaleFromStrength(IronMagnetStrength strength)
        {
            switch (strength)
            {
            case IronMagnetStrength.Light:
                return STRENGTH_LIGHT;

            case IronMagnetStrength.Medium:
                return STRENGTH_MEDIUM;

            case IronMagnetStrength.Heavy:
                return STRENGTH_HEAVY;

            default:
                SBDebug.LogError("Unsupported Magnet Strength", strength.ToString());
                return 0.0f;
            }
        }

        /// <summary>
        /// An unknown strength logs an error and falls back to white, for both the lightning and
        /// the particle mix.
        /// </summary>
        private Color GetColorFromStrength(IronMagnetStrength strength)
        {
            switch (strength)
            {
            case IronMagnetStrength.Light:
                return COLOR_LIGHT;

            case IronMagnetStrength.Medium:
                return COLOR_MEDIUM;

            case IronMagnetStrength.Heavy:
                return COLOR_HEAVY;

            default:
                SBDebug.LogError("Unsupported Magnet Strength", strength.ToString());
                return Color.white;
            }
        }

        /// <summary>
        /// One-way within this class: nothing here sets the flag back to true.
        /// </summary>
        public void Disable()
        {
            _isEnabled = false;
        }
    }
}
