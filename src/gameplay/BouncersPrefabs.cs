/*
 * Holds the prefab references for every bouncer kind and clones them on request. Shape-based
 * bouncers are picked by a BouncerConfig.Type value through one lookup method. String bouncer pins
 * and their connections each have their own creation method. Each method returns a fresh clone and
 * leaves placing and wiring it to the caller.
 */
using UnityEngine;
using System;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay 
{
	public class BouncersPrefabs : MonoBehaviour 
	{
		
		[Header("Enum bouncers")]
		public BouncerBehaviour rectBouncerPrefab;
		public BouncerBehaviour roundBouncerPrefab;
		public BouncerBehaviour squareBouncerPrefab;
		public BouncerBehaviour triangleBouncerPrefab;
		public BouncerBehaviour reactiveBouncerPrefab;

		[Header("String bouncers")]
		public StringBouncerBehaviour stringBouncerPinPrefab;
		public StringBouncerConnectionBehaviour stringBouncerConnectionPrefab;

		/// <summary>
		/// Maps the type to a prefab field and clones it. Any type without a case, and RoundRect,
		/// leaves the prefab null, so the method throws instead of returning null.
		/// </summary>
		public BouncerBehaviour Instantiate(BouncerConfig.Type type)
		{
			BouncerBehaviour prefab = null;

			switch (type)
			{
			case BouncerConfig.Type.Rect:
				prefab = rectBouncerPrefab;
				break;
			case BouncerConfig.Type.Round:
				prefab = roundBouncerPrefab;
				break;
			// RoundRect has no prefab field here, so prefab stays null and the check below throws.
			case BouncerConfig.Type.RoundRect:
				break;
			case BouncerConfig.Type.Square:
				prefab = squareBouncerPrefab;
				break;
			case BouncerConfig.Type.Triangle:
				prefab = triangleBouncerPrefab;
				break;
			case BouncerConfig.Type.Reactive:
				prefab = reactiveBouncerPrefab;
				break;
			}

			// An inspector slot left empty for a listed type also reaches this exception.
			if (prefab == null)
			{
				throw new UnityException("Unsupported bouncer type " + type);
			}

			// The argument is a BouncerBehaviour, not an enum, so this call goes to Unity's
			// generic Object.Instantiate rather than back into this method.
			BouncerBehaviour clone = Instantiate(prefab);

			return clone;
		}

		public StringBouncerBehaviour InstantiateStringBouncerPin()
		{
			StringBouncerBehaviour clone = Instantiate(stringBouncerPinPrefab);

			return clone;
		}

		public StringBouncerConnectionBehaviour InstantiateStringBouncerConnection()
		{
			StringBouncerConnectionBehaviour clone = Instantiate(stringBouncerConnectionPrefab);

			return clone;
		}

	}

}
