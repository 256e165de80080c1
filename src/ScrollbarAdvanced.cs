/*
 * Pages a Scrollbar between evenly spaced stops, easing toward the target over pagingTime seconds
 * with a sine in-out curve. Optional prev/next buttons trigger paging and are disabled near either
 * end. The private get/set helpers hide the scrollbar's direction, so 0 always means the start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollbarAdvanced : MonoBehaviour
{
	public Scrollbar scrollBar;
	public GUIButtonWidget prevPageButton;
	public GUIButtonWidget nextPageButton;
	public int pages = 3;
	public float pagingTime = 1f;

	protected float targetValue = 0f;
	protected float startValue = 0f;
	protected float timer = 0f;

	private void Start()
	{
		if (prevPageButton != null)
			prevPageButton.OnChange.AddListener(ScrollToPrevPage);
		if (nextPageButton != null)
			nextPageButton.OnChange.AddListener(ScrollToNextPage);
	}

	private void Update()
	{
		// Autoscroll
		if (timer > 0f)
		{
			// timer counts down from 1 to 0 over pagingTime seconds; 1 - timer is the eased
			// progress from startValue to targetValue.
			timer -= Time.deltaTime * (1f / pagingTime);
			setScrollBarValue((float) Experiment.Tween.Sine.EaseInOut(1f - timer, startValue, targetValue - startValue, 1));
		}

		// Update prev/next page buttons
		if (prevPageButton != null)
			prevPageButton.enabled = pages > 1 && getScrollBarValue() > 0.05f;
		if (nextPageButton != null)
			nextPageButton.enabled = pages > 1 && getScrollBarValue() < 0.95f;
	}

	public bool IsScrolling()
	{
		return timer > 0f;
	}

	public int GetCurrentPage()
	{
		// With 5 pages and a value of 0.6, 0.6 / 0.25 = 2.4, which rounds to page 2.
		return Mathf.RoundToInt(getScrollBarValue() / GetDistancePerPage());
	}
	public void ScrollToNextPage()
	{
		ScrollToPage(GetCurrentPage() + 1);
	}

	public void ScrollToPrevPage()
	{
		ScrollToPage(GetCurrentPage() - 1);
	}

	public void ScrollToPage(int page)
	{
		page = Mathf.Clamp(page, 0, pages - 1);
		ScrollToValue(page * GetDistancePerPage());
	}

	public void ScrollToValue(float value)
	{
		// Starting from the live value lets a new request take over smoothly from a scroll already
		// in progress.
		startValue = getScrollBarValue();
		targetValue = value;
		timer = 1f;
	}

	public void ImmediatelyScrollToValue(float value)
	{
		timer = 0f;
		startValue = targetValue = value;
		setScrollBarValue(value);
	}

	public void ImmediatelyScrollToPage(int page)
	{
		page = Mathf.Clamp(page, 0, pages - 1);
		ImmediatelyScrollToValue(page * GetDistancePerPage());
	}

	/// <summary>
	/// Spacing between stops, 1/(pages - 1): 5 pages give 0.25. A single page has its one stop at 0.
	/// </summary>
	protected float GetDistancePerPage()
	{
		return 1f / Mathf.Max(pages - 1, 1);
	}

	protected void setScrollBarValue(float value)
	{
		// Reversed directions are mirrored, so code above always works with 0 as the start.
		if (scrollBar.direction == Scrollbar.Direction.RightToLeft || scrollBar.direction == Scrollbar.Direction.TopToBottom)
		{
			scrollBar.value = 1f - (value);
		}
		else
		{
            scrollBar.value = value;
		}
		
	}

	protected float getScrollBarValue()
	{
		if (scrollBar.direction == Scrollbar.Direction.RightToLeft || scrollBar.direction == Scrollbar.Direction.TopToBottom)
		{
			return 1f - scrollBar.value;
		}
		else
		{
			return scrollBar.value;
		}
	}
}
