/*
 * Slowly scrolls a Scrollbar from the start toward the end at scrollSpeed per second after an
 * introDelay. It stops at the end or when the value changes by some means other than this
 * component. ResetScrollbar rewinds it and starts over.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollbarAutoscroll : MonoBehaviour
{
	public Scrollbar scrollBar;
	public float introDelay = 1f;
	public float scrollSpeed = 0.1f;

	private float lastSetScrollValue;
	private float delayTimer = 0f;
	private bool stopped = false;

	private void Start()
	{
		scrollBar.onValueChanged.AddListener(delegate(float dummy) {
			// A change more than 0.01 away from the last value this component wrote stops the
			// autoscroll.
			if (Mathf.Abs(GetScrollBarValue() - lastSetScrollValue) > 0.01f)
			{
				StopScrolling();
			}
		});
	}

	public void ResetScrollbar()
	{
		SetScrollBarValue(0f);
		delayTimer = 0f;
		stopped = false;
	}

    public void StopScrolling()
    {
        stopped = true;
    }

	private void Update()
	{
		if (stopped)
			return;

		// Delay if not even intro time passed
		if (delayTimer < introDelay)
		{
			delayTimer += Time.deltaTime;
			return;
		}

		// With scrollSpeed 0.1, the full range takes about 10 seconds.
		SetScrollBarValue(GetScrollBarValue() + scrollSpeed * Time.deltaTime);
		if (GetScrollBarValue() > 0.999f)
		{
			StopScrolling();
		}
	}

	protected void SetScrollBarValue(float value)
	{
		// The value is recorded before it is written, so the onValueChanged listener sees this
		// write as its own and does not stop scrolling.
		lastSetScrollValue = value;
		if (scrollBar.direction == Scrollbar.Direction.RightToLeft || scrollBar.direction == Scrollbar.Direction.TopToBottom)
		{
			scrollBar.value = 1f - (value);
		}
		else
		{
            scrollBar.value = value;
		}
	}

	protected float GetScrollBarValue()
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
