using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A piece of JigsawPanel, in the piece list or on the board (the clones of "DebrisItem", named by
/// their index). Dragging it carries its picture with the pointer; the drop hands the panel where
/// the drag started and where the picture was let go on the board.
/// </summary>
public class JigsawDebrisItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	Transform ImageTrans;

	public void OnBeginDrag(PointerEventData eventData)
	{
		ImageTrans = transform.Find("Image");
		// Board slots are the children of "Map" (type 2), list pieces those of the scroll content (type 1).
		JigsawPanel.Me.SetDragTargetInfo(transform.parent.name == "Map" ? 2 : 1, int.Parse(name));
	}

	public void OnDrag(PointerEventData eventData)
	{
		ImageTrans.position += (Vector3)eventData.delta;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		JigsawPanel.Me.UpdateJigsawScheduce(JigsawPanel.Me.transform.Find("Map").InverseTransformPoint(ImageTrans.position));
	}
}
