/*
 * Keeps a row of dots cloned from a hidden template under the template's parent.
 * EnsureNumberOfDots only ever grows the row, and SetActiveIndex first grows it far enough to
 * reach the index, then lights that single dot and dims the rest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PaginationDots : MonoBehaviour
{
	public PaginationDot dotPrefab;

	public Button nextButton;
	public Button prevButton;

	private List<PaginationDot> _dots = new List<PaginationDot>();

	private void Awake()
	{
		dotPrefab.gameObject.SetActive(false);
	}

	public void EnsureNumberOfDots(int numberOfDots)
	{
		while (_dots.Count < numberOfDots)
		{
			var dot = Instantiate(dotPrefab);
			dot.transform.SetParent(dotPrefab.transform.parent, false);
			dot.gameObject.SetActive(true);
			dot.SetActive(false);

			_dots.Add(dot);
		}
	}

	public void SetActiveIndex(int index)
	{
		EnsureNumberOfDots(index + 1);

		foreach (var dot in _dots)
		{
			dot.SetActive(false);
		}

		_dots[index].SetActive(true);
	}
}
