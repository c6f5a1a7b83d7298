/*
 * Shows one tutorial as a toggle that is on when its id is in the ignore list stored in
 * DebugOptions, and adds or removes the id whenever the toggle changes.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

namespace alsanor.spiritbubbles.application
{
	public class DebugOptionsTutorialsToggle : MonoBehaviour
	{
		private static string TUTORIALS_TO_IGNORE = "tutorialsToIgnore";

		public Text label;
		public Toggle toggle;
		
		public void Setup(string description, string tutorialId)
		{
			label.text = description;

			toggle.isOn = GetTutorialsToIgnore().Contains(tutorialId);

			toggle.onValueChanged.AddListener(delegate (bool val) {
				// The stored list is read again on every change, so edits made by other rows since
				// Setup are kept.
				List<string> tutorialsToIgnore = GetTutorialsToIgnore();
				if(val) {
					// The check keeps the id from appearing twice in the stored list.
					if(!tutorialsToIgnore.Contains(tutorialId)) {
						tutorialsToIgnore.Add(tutorialId);
					}
				} else {
					tutorialsToIgnore.Remove(tutorialId);
				}
				DebugOptions.Set(TUTORIALS_TO_IGNORE, tutorialsToIgnore);
			});
		}

		private List<string> GetTutorialsToIgnore()
		{
			return DebugOptions.Get<List<string>>(TUTORIALS_TO_IGNORE);
		}
	}
}
