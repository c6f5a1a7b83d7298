/*
 * Holds the cannon's shot counters and a bubble queue whose first two entries are the current and
 * next bubbles. It also keeps a stack of spawning rules in which the most recently added rule is
 * the one in force.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	public class CannonModel
	{
		public int numberOfShotsFromLevelConfig;
		public int shotsLeft;
		public int shotsFired;
		public int extraShotsBought;
		public int shotsFiredBeforeFireworks;
		public int shotsLeftBeforeFireworks;
		public List<CannonBubbleData> queue = new List<CannonBubbleData>();
		private readonly List<CannonRule> _cannonRules = new List<CannonRule>();

		/// <summary>
		/// A negative count also counts as out of shots.
		/// </summary>
		public bool IsOutOfShots
		{
			get { return shotsLeft <= 0; }
		}

		public void StackCannonRule(CannonRule cannonRule)
		{
			_cannonRules.Add(cannonRule);
		}

		public void RemoveCannonRule(CannonRule cannonRule)
		{
			_cannonRules.Remove(cannonRule);
		}

		/// <summary>
		/// With no rule stacked, index -1 makes the list indexer throw.
		/// </summary>
		public CannonRule CurrentCannonRule
		{
			get
			{
				return _cannonRules[_cannonRules.Count - 1];
			}
		}

		/// <summary>
		/// Null when the queue is empty; NextBubble is null with fewer than two entries.
		/// </summary>
		public CannonBubbleData CurrentBubble
		{
			get
			{
				return queue.Count < 1 ? null : queue[0];
			}
		}

		public CannonBubbleData NextBubble
		{
			get
			{
				return queue.Count < 2 ? null : queue[1];
			}
		}

		/// <summary>
		/// The bubble becomes the current one and the old current moves to next.
		/// </summary>
		public void PutInFront(CannonBubbleData bubble)
		{
			queue.Insert(0, bubble);
		}

		/// <summary>
		/// Does nothing when fewer than two bubbles are queued.
		/// </summary>
		public void SwapIfPossible()
		{
			if (queue.Count >= 2)
			{
				CannonBubbleData intermediate = queue[1];
				queue[1] = queue[0];
				queue[0] = intermediate;
			}
		}

		public void SnapshotStateBeforeFireworks()
		{
			shotsLeftBeforeFireworks = shotsLeft;
			shotsFiredBeforeFireworks = shotsFired;
		}
	}
}
