using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Snaps a horizontal ScrollRect to evenly spaced pages and reports the page index through
/// getScrollItemTips.
/// </summary>
public class NowScrollItemTips : MonoBehaviour, IBeginDragHandler, IEndDragHandler {

	public  float smooting=4;
	private bool isDrag = false;
	private ScrollRect rect;
	private float[] page;//水平位置
	private int pageIndex;//子物体的索引
	private Transform ItemParent;//子物体的父类
	public int childNum;//子物体总数

	public GetScrollItemTips getScrollItemTips;
	public delegate void GetScrollItemTips(int Tips);

	//开始拖拽
	public void OnBeginDrag(PointerEventData eventData)
	{
		isDrag = true;
	}
	//结束拖拽
	public void OnEndDrag(PointerEventData eventData)
	{
		isDrag = false;
		if (page == null) return;
		// Picks the page whose normalized position is closest to where the drag ended; ties keep
		// the lower index.
		float posX = rect.horizontalNormalizedPosition;

		int index = 0;

		float offset = Mathf.Abs(page[index] - posX);

		for (int i = 1; i < page.Length; i++)
		{
			float offsetTemp = Mathf.Abs(page[i] - posX);
			if (offsetTemp < offset)
			{
				index = i;
				offset = offsetTemp;
			}
		}

		targethorizontal = page[index];
		pageIndex = index;
		if (getScrollItemTips != null) {
			getScrollItemTips (index);
		}
	}
	//判断当前滚动到了哪一个子物体
	int GetIndex(float posX)
	{
		int index = 0;

		float offset = Mathf.Abs(page[index] - posX);

		for (int i = 1; i < page.Length; i++)
		{
			float offsetTemp = Mathf.Abs(page[i] - posX);
			if (offsetTemp < offset)
			{
				index = i;
				offset = offsetTemp;
			}
		}
		return index;
	}

	/// <summary>
	/// 点击上一个
	/// </summary>
	public void ClickLift()
	{
		if (page == null) return;
		
		// A step is taken only once the scroll has nearly reached its target (within 0.01), so
		// repeated clicks don't pile up.
		if(Mathf.Abs(rect.horizontalNormalizedPosition-targethorizontal)<0.01f)
		{
			
			if (GetIndex (targethorizontal) > 0) {
				// One page is 1/(childNum-1) in normalized position; with 5 children that is 0.25.
				targethorizontal -= 1f/(childNum-1);

			}	
		}
		// The index is derived from the target rather than the current position, so it reports the
		// page being moved to.
		pageIndex = GetIndex (targethorizontal);
		if (getScrollItemTips != null) {
			getScrollItemTips (pageIndex);
		}
	}
	/// <summary>
	/// 点击下一个
	/// </summary>
	public void ClickRight()
	{
		if (page == null) return;
		if(Mathf.Abs(rect.horizontalNormalizedPosition-targethorizontal)<0.01f)
		{
			
			if (GetIndex (targethorizontal) < page.Length - 1) {
				targethorizontal += 1f/(childNum-1);
			}
		}
		pageIndex = GetIndex (targethorizontal);
		if (getScrollItemTips != null) {
			getScrollItemTips (pageIndex);
		}
	}

	/// <summary>
	/// 初始化目标水平位置
	/// </summary>
	public void Inittargethorizontal()
	{
		targethorizontal = 0;
	}

	/// <summary>
	/// 设置目标水平位置
	/// </summary>
	/// <param name="value">Value.</param>
	public void Settargethorizontal(float value)
	{
		targethorizontal = value;
	}

	/// <summary>
	/// 获得当前值
	/// </summary>
	/// <returns>The page index.</returns>
	public int GetpageIndex()
	{
		return pageIndex;
	}

	private float targethorizontal =0;//目标位置

	// Use this for initialization
	void Start () {
		rect = transform.GetComponent<ScrollRect> ();
		ItemParent = transform.Find ("Viewport/Content");
	}

	void InitPage()
	{
		if (childNum > 0)
		{
			float[] posArray = new float[childNum];
			// With childNum 1 this gives infinity, though page[0] is still 0.
			float dis = 1f / (childNum - 1);
			posArray[0] = 0f;
			for (int i = 1; i < childNum; i++) {
				posArray [i] = posArray [i - 1] + dis;
			}
			page = posArray;
		}
	}



	// Update is called once per frame
	void Update () {
		// Eases toward the target; at smooting 4 and 60 fps about 6.7% of the remaining gap closes
		// each frame.
		if(!isDrag)
		{
			rect.horizontalNormalizedPosition =Mathf.Lerp(rect.horizontalNormalizedPosition,this.targethorizontal,Time.deltaTime*smooting);
			// Children are counted on the first frame that finds none counted, since Content may
			// be populated after Start. Until then page is null and the drag and click handlers
			// that read it do nothing.
			if(page==null)
			{
				childNum =ItemParent.childCount;
				InitPage();
			}
		}
	}
}
