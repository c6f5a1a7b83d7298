/*
 * Turns a horizontal ScrollRect into snapping pages: AddPage lays each page one viewport width
 * further right, Update tracks touch or mouse drags, and on release SnapOnDragEnd picks a page
 * that ScrollToPage eases to in a coroutine. Page index i maps to normalized x = i / (pages - 1).
 * Each frame it requests a high frame rate while dragging or snapping, refreshes the dots and
 * dispatches the fractional page position.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.Signals;
using alsanor.spiritbubbles;

public class Pagination : MonoBehaviour
{
	private const float DEFAULT_SNAP_TIME = 0.25f;

	public ScrollRect scrollRect;
	public PaginationDots dots;
	public FrameRateToggle frameRateToggle;

	public Signal<float> CurrentPageIndexSignal { get { return _currentPageIndexSignal; } }
	private Signal<float> _currentPageIndexSignal = new Signal<float>();

	private int _numPages;
	private Coroutine _snapRoutine;
	private int _currentTargetPage;
	
	private bool _isDragging;
	private float _dragStartTime;
	private float _dragStartNormalizedPosition;
	private int _dragStartPage;

	private void Awake()
	{
		// Prev and next step from the last requested page, not the page shown mid-scroll, and
		// ScrollToPage clamps the result at either end.
		if (dots != null && dots.prevButton)
		{
			dots.prevButton.AddClickListener(() => ScrollToPage(_currentTargetPage - 1));
		}

		if (dots != null && dots.nextButton)
		{
			dots.nextButton.AddClickListener(() => ScrollToPage(_currentTargetPage + 1));
		}
	}

	public void AddPage(Transform pageTransform)
	{
		_numPages++;

		Vector2 viewportSize = scrollRect.viewport.rect.size;
		// Content grows by one viewport width per page: with an 800-wide viewport, the third page
		// makes the content 2400 wide and sits at x 1600.
		float contentWidth = viewportSize.x * _numPages;
		scrollRect.content.sizeDelta = new Vector2(contentWidth, scrollRect.content.sizeDelta.y);

		var pageRectTransform = pageTransform as RectTransform;
		pageRectTransform.SetParent(scrollRect.content, false);
		pageRectTransform.anchoredPosition = new Vector2(viewportSize.x * (_numPages - 1), 0);
		pageRectTransform.sizeDelta = viewportSize;

		if (dots)
		{
			dots.EnsureNumberOfDots(_numPages);
		}
	}

	void Update()
	{
		bool isUserTouching = Input.touchCount > 0 || Input.GetMouseButton(0);

		// While any input lock is held, touches count as released, so they neither start a drag
		// nor stop a running snap.
		bool areInputsAllowed = BlockInputEngine.IsAnyBlockInputEngineLocked() == false;

		if (isUserTouching && areInputsAllowed)
		{
			if (!_isDragging)
			{
				_dragStartTime = Time.time;
				_dragStartNormalizedPosition = scrollRect.normalizedPosition.x;
				_dragStartPage = GetCurrentPage();
			}

			_isDragging = true;

			if (_snapRoutine != null)
			{
				StopCoroutine(_snapRoutine);
				_snapRoutine = null;
			}
		}
		else if (_isDragging)
		{
			_isDragging = false;
			SnapOnDragEnd();
		}

		bool needsHighFrameRate = _isDragging || _snapRoutine != null;
		frameRateToggle.SetHighFrameRateRequest(needsHighFrameRate);

		UpdateDots();

		// With 5 pages and x at 0.625, the dispatched value is 2.5.
		CurrentPageIndexSignal.Dispatch(scrollRect.normalizedPosition.x * (_numPages - 1));
	}

	private void UpdateDots()
	{
		if (dots != null && _numPages > 0)
		{
			dots.SetActiveIndex(GetCurrentPage());
		}
	}

	private int GetCurrentPage()
	{
		return PositionToPage(scrollRect.normalizedPosition.x);
	}

	private int PositionToPage(float position)
	{
		// Rounds to the nearest page and clamps: with 5 pages, x 0.6 gives 2.4, so page 2.
		return Mathf.Clamp(Mathf.RoundToInt(position * (_numPages - 1)), 0, _numPages - 1);
	}

	private void SnapOnDragEnd()
	{
		int currentPage = GetCurrentPage();

		// The flick threshold is a fifth of 1/pages normalized units per second. With 4 pages it
		// is 0.05, so a 0.1 drag over 0.5 s (0.2 per second) moves one page from the drag's start
		// page in the drag direction, while slower drags settle on the nearest page.
		float pageSpacing = 1 / (float)_numPages;
		float minVelocity = pageSpacing / 5f;
		float dragDuration = Time.time - _dragStartTime;
		float dragDistance = scrollRect.normalizedPosition.x - _dragStartNormalizedPosition;
		float dragVelocity = dragDistance / dragDuration;

		if (Mathf.Abs(dragVelocity) > minVelocity)
		{
			currentPage = _dragStartPage + (int)Mathf.Sign(dragVelocity);
		}

		ScrollToPage(currentPage);
	}

	public Coroutine ScrollToPage(int targetPage, float snapTimeOverride = 0)
	{
		// Out-of-range targets clamp to the first or last page, and the returned coroutine lets
		// callers wait for the snap to finish.
		targetPage = Mathf.Clamp(targetPage, 0, _numPages - 1);

		if (_snapRoutine != null)
		{
			StopCoroutine(_snapRoutine);
		}

		_currentTargetPage = targetPage;
		_snapRoutine = StartCoroutine(SnapToPageRoutine(targetPage, snapTimeOverride));

		return _snapRoutine;
	}

	public void ScrollToPageNoAnimation(int targetPage)
	{
		// Jumps at once and refreshes the dots in the same frame; prev/next then step from here.
		_currentTargetPage = targetPage;
		scrollRect.normalizedPosition = CalculateTargetPosition(targetPage);
		UpdateDots();
	}

	private IEnumerator SnapToPageRoutine(int targetPage, float snapTimeOverride)
	{
		Vector2 origin = scrollRect.normalizedPosition;
		Vector2 target = CalculateTargetPosition(targetPage);

		// A zero or negative override falls back to the 0.25 s default.
		float snapTime = snapTimeOverride > 0 ? snapTimeOverride : DEFAULT_SNAP_TIME;

		float time = 0;
		bool running = true;

		while (running)
		{
			time += Time.deltaTime;
			// SmoothStep eases in and out and clamps at 1, so the last frame lands exactly on the
			// target.
			float lerpParam = Mathf.SmoothStep(0, 1, time / snapTime);
			scrollRect.normalizedPosition = Vector2.Lerp(origin, target, lerpParam);

			if (time >= snapTime)
			{
				running = false;
			}

			yield return null;
		}

		_snapRoutine = null;
	}

	private Vector2 CalculateTargetPosition(int targetPage)
	{
		// Page 2 of 5 maps to 2/4 = 0.5, the first page to 0 and the last to 1.
		float targetPosition = Mathf.Clamp01((float)targetPage / (_numPages - 1));
		return new Vector2(targetPosition, 0);
	}
}
