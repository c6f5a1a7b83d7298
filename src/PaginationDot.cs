/*
 * Shows exactly one of its two images: the active one when marked active, the inactive one
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaginationDot : MonoBehaviour
{
	public Image activeImage;
	public Image inactiveImage;

	public void SetActive(bool isActive)
	{
		activeImage.gameObject.SetActive(isActive);
		inactiveImage.gameObject.SetActive(!isActive);
	}
}
