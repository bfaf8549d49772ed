using UnityEngine;

/// <summary>
/// Goes hand-in-hand with the scroll view. Put this script on the scroll view's panel.
/// </summary>

public class UICenterOnPage : MonoBehaviour {

	/// <summary>
	/// Snaps a paged scroll view so whole pages of itemsPerPage items line up with the panel, one
	/// page per swipe.
	/// </summary>
	public float springStrength = 8f;
	public int itemsPerPage = 4;
	
	public float nextPageThreshold;
	
	public SpringPanel.OnFinished onFinished;
	public OnPageSwitch onPageSwitch;
	
	private UIScrollView mScrollView;
	private GameObject[] mChildObjectList;
	
	private GameObject mCenteredObject;
	
	public void CenterOn (Transform target)
	{
		if (mScrollView != null && mScrollView.panel != null)
		{
			Vector3[] corners = mScrollView.panel.worldCorners;
			Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;
			CenterOn(target, panelCenter);
		}
	}
	
	public delegate void OnPageSwitch(int page);
	
	public void Recenter ()
	{
		if (mScrollView == null)
		{
			mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
			
			if (mScrollView == null)
			{
				Debug.LogWarning(GetType() + " requires " + typeof(UIScrollView) + " on a parent object in order to work", this);
				enabled = false;
				return;
			}
			
			mScrollView.onDragFinished = new UIScrollView.OnDragFinished(OnDragFinished);
			if (mScrollView.horizontalScrollBar != null)
			{
				mScrollView.horizontalScrollBar.onDragFinished = new UIProgressBar.OnDragFinished(OnDragFinished);
			}
			if (mScrollView.verticalScrollBar != null)
			{
				mScrollView.verticalScrollBar.onDragFinished = new UIProgressBar.OnDragFinished(OnDragFinished);
			}
		}
		
		// Does nothing until SetChildList has been called.
		if (mScrollView.panel != null && mChildObjectList != null)
		{
			// Calculate the panel's center in world coordinates
			Vector3[] corners = mScrollView.panel.worldCorners;
			// The panel width is split into itemsPerPage slots; the first page item should sit in
			// the leftmost slot.
			float itemWorldWidth = (corners[2].x - corners[0].x) / itemsPerPage;
			Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;
			
			// find first page
			panelCenter.x -= itemWorldWidth * ((itemsPerPage-1) /2f);
			
			// Offset this value by the momentum
			Vector3 pickingPoint = panelCenter - mScrollView.currentMomentum * (mScrollView.momentumAmount * 0.1f);
			// Momentum is used up here so the scroll view does not keep gliding against the
			// spring.
			mScrollView.currentMomentum = Vector3.zero;
			
			float min = float.MaxValue;
			Transform closest = null;
			int closestIndex = 0;
			
			// Determine the closest child
			for(int i = 0; i < mChildObjectList.Length; ++i) {
				// Stops at the first inactive child, so only children before it count as pages.
				if(!mChildObjectList[i].active) {
					break;
				}
				
				// Only the first item of each page can be a snap target.
				if(i%itemsPerPage!=0) {
					continue;
				}
				
				Transform t = mChildObjectList[i].transform;
				float sqrDist = Vector3.SqrMagnitude(t.position - pickingPoint);
				
				if (sqrDist < min)
				{
					min = sqrDist;
					closest = t;
					closestIndex = i;
				}
				
			}
			// A drag longer than the threshold on the already centred page moves one page toward
			// the drag, even if the nearest page did not change.
			if (nextPageThreshold > 0f && UICamera.currentTouch != null)
			{
				if (mCenteredObject != null && mCenteredObject.transform == mChildObjectList[closestIndex].transform)
				{
					Vector2 totalDelta = UICamera.currentTouch.totalDelta;
					
					if (totalDelta.x > nextPageThreshold)
					{
						if(closestIndex > 0)
						{
							closestIndex -= itemsPerPage;
							closest = mChildObjectList[closestIndex].transform;
						}
					}
					else if (totalDelta.x < -nextPageThreshold)
					{
						if(closestIndex + itemsPerPage < mChildObjectList.Length && mChildObjectList[closestIndex + itemsPerPage].active)
						{
							closestIndex += itemsPerPage;
							closest = mChildObjectList[closestIndex].transform;
						}
					}
				}
			}
			CenterOn(closest, panelCenter);
			if(onPageSwitch!=null) {
				// Reports the centred page, after any threshold shift above.
				onPageSwitch(closestIndex/itemsPerPage);
			}
		}
	}
	
	/// <summary>
	/// When the object specified by SetCenteredObject is beyond a certain threshold, it will be pulled to the center of the panel.
	/// </summary>
	
	void CenterOn (Transform target, Vector3 panelCenter)
	{
		if (target != null && mScrollView != null && mScrollView.panel != null)
		{
			Transform panelTrans = mScrollView.panel.cachedTransform;
			mCenteredObject = target.gameObject;
			Vector3 targetLocalPos = panelTrans.InverseTransformPoint(target.position);
			Vector3 pickingPoint = panelTrans.InverseTransformPoint(panelCenter);
			
			Vector3 offset = targetLocalPos - pickingPoint;
			
			// Spring the panel to this calculated position
			if (!mScrollView.canMoveHorizontally) offset.x = 0f;
			if (!mScrollView.canMoveVertically) offset.y = 0f;
			offset.z = 0f;
			
			SpringPanel.Begin(mScrollView.panel.cachedGameObject,
				panelTrans.localPosition - offset, springStrength).onFinished = onFinished;
			
		}
		else mCenteredObject = null;
	}
	
	/// <summary>
	/// Recenter the draggable list on drag finished.
	/// </summary>
	
	void OnDragFinished ()
	{
		if (enabled) Recenter();
	}
	
	void OnEnable ()
	{
		Recenter();
	}

	/// <summary>
	/// The threshold is compared against positive and negative drag deltas, so it is kept
	/// non-negative.
	/// </summary>
	void OnValidate ()
	{
		nextPageThreshold = Mathf.Abs(nextPageThreshold);
	}

	/// <summary>
	/// Each child's GameObject is stored so Recenter can test page items for active and read their
	/// positions.
	/// </summary>
	public void SetChildList(MonoBehaviour[] childList) {
		mChildObjectList = new GameObject[childList.Length];
		for(int i = 0; i < childList.Length; ++i) {
			mChildObjectList[i] = childList[i].gameObject;
		}
	}
}
