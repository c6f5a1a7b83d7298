/*
 * Keeps a text label showing the player's coin total. SetupWithUserInventory starts a per-frame
 * poll of the inventory; CountUpCoins pauses the poll, animates the label up to the actual total
 * over a duration in unscaled time, then resumes polling. Freeze and Unfreeze stop and restart the
 * poll, and unfreezing waits while a count-up is running.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.application
{
	public class CoinsLabel : MonoBehaviour
	{
		private TextMeshProUGUI _label;

		private IUserInventoryReadonly _inventory;

		private Coroutine _updateCoroutine;

		private bool _countingUp;

		/// <summary>
		/// -1 stands for nothing shown yet; UpdateCoinsInternal rewrites the text only when the
		/// value changes.
		/// </summary>
		private int _coinsDisplayed = -1;

		private void Awake()
		{
			_label = GetComponent<TextMeshProUGUI>();
		}

		private void UpdateCoinsInternal(int coins)
		{
			if (coins != _coinsDisplayed)
			{
				_label.text = L.FormatNumber(coins);
				_coinsDisplayed = coins;
			}
		}

		public void SetupWithUserInventory(IUserInventoryReadonly inventory)
		{
			_inventory = inventory;
			_updateCoroutine = StartCoroutine(UpdateCoinsRoutine());
		}

		private IEnumerator UpdateCoinsRoutine()
		{
			while (true)
			{
				UpdateCoinsInternal(_inventory.GetCoins());
				yield return null;
			}
		}

		private void StopUpdateCoroutine()
		{
			if (_updateCoroutine != null)
			{
				StopCoroutine(_updateCoroutine);
				_updateCoroutine = null;
			}
		}

		private void StartUpdateCoroutine()
		{
			StopUpdateCoroutine();
			_updateCoroutine = StartCoroutine(UpdateCoinsRoutine());
		}

		public Coroutine CountUpCoins(int amount, float duration)
		{
			return StartCoroutine(CountUpCoinsRoutine(amount, duration));
		}

		private IEnumerator CountUpCoinsRoutine(int amount, float duration)
		{
			StopUpdateCoroutine();
			if (_countingUp)
			{
				SBDebug.LogWarning("Already counting up coins");
			}
			_countingUp = true;
			float delta = 0f;
			while (delta < duration)
			{
				delta += Time.unscaledDeltaTime;
				float t = Mathf.Clamp01(delta / duration);
				int actualCoins = _inventory.GetCoins();
				// Example: amount 100, actual 500, t 0.25 gives Lerp 75 and shows 425; Clamp01
				// makes the last frame reach t 1 and show exactly 500.
				int displayedCoins = actualCoins - Mathf.RoundToInt(Mathf.Lerp(amount, 0f, t));
				UpdateCoinsInternal(displayedCoins);
				yield return null;
			}
			_countingUp = false;
			StartUpdateCoroutine();
		}

		public void FreezeDisplayLabel()
		{
			StopUpdateCoroutine();
		}

		public void UnfreezeDisplayLabel()
		{
			if (!_countingUp)
			{
				StartUpdateCoroutine();
			}
		}
	}
}
