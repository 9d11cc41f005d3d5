/*
 * Lets the player drag a building model across the home map. Pressing the model's Image child
 * starts the drag and releasing the left mouse button ends it. On each frame in between, the model
 * snaps to the grid box under the cursor and that box is reported to the delegate passed to Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeBuildModeMove : MonoBehaviour {
	bool IsStartMove=false;
	float ImageHight;
	float ImageWight;
	float SceneHight;
	float SceneWight;
	Transform HomeImageTrans;
	
	private event ModelMoveDelegate ModelMoveEvent;
	public void Init(ModelMoveDelegate info)
	{
		ModelMoveEvent = info;
	}
	
	void OnClickBuild(){
		IsStartMove = true;
	}
	
	void Start () {
		transform.Find("Image").GetComponent<OnButtonPressed>().ButtonDownEvent += OnClickBuild;
		SceneWight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
		SceneHight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
		HomeImageTrans = LoadPanel.GetPanelTrans("HomePanel").Find("Image");
		ImageHight =(int)HomeImageTrans.GetComponent<RectTransform>().sizeDelta.y-SceneHight;
		ImageWight =(int)HomeImageTrans.GetComponent<RectTransform>().sizeDelta.x-SceneWight;
	}
	

	void Update () {
		// This is checked before the move, so the model no longer moves on the frame the button is
		// released.
		if(Input.GetKeyUp(KeyCode.Mouse0)){
			IsStartMove = false;
		}
		// Screen pixels are scaled to canvas units and the map image's offset is subtracted. E.g.
		// on a 1920-wide screen with a 1280-wide canvas, mouse x 960 gives 960*1280/1920 - 640 = 0
		// before the offset.
		if(IsStartMove){
			//拖动
		    transform.localPosition =new Vector3(Input.mousePosition.x*SceneWight/Screen.width-SceneWight/2 - HomeImageTrans.localPosition.x, Input.mousePosition.y*SceneHight/Screen.height-SceneHight/2 - HomeImageTrans.localPosition.y);
			//移动到地块中点
			Vector2 BoxPosition = MapLatticeData.PostionToBox(transform.localPosition);
			// The listener receives box coordinates, not the snapped local position.
			transform.localPosition = MapLatticeData.BoxToPosition(BoxPosition);
			if(ModelMoveEvent != null){
				ModelMoveEvent(BoxPosition);
			}
		}
		
	}
}
