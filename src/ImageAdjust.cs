/*
 * Places the object at half its RectTransform size minus 20 per axis.
 */
using UnityEngine;

public class ImageAdjust : MonoBehaviour 
{
	public void Align(){
		transform.localPosition = new Vector3 (GetComponent<RectTransform>().sizeDelta.x/2-20,GetComponent<RectTransform>().sizeDelta.y/2-20);
	}
}
