/*
 * Raises its game object along local y each frame until it reaches a height set by its name. After
 * a pause of WaitTime seconds it invokes the callback passed to Init, and it destroys the object
 * if that object is named "0".
 */
using UnityEngine;

public class SuspensionMove : MonoBehaviour {
	
	void Start()
	{
	}
	
	private event SuspensionMoveDelegate SuspensionMoveEvent;
	
	public void Init(SuspensionMoveDelegate callback)
	{
		this.SuspensionMoveEvent = callback;
	}

	float WaitST = 0f;
	int MaxY = 250;
	int Speed = 220;
	int WaitTime = 2;

	private float GetDestinationY()
	{
		// The name must parse as an integer: "1" gives 250, "2" gives 200 and "0" gives 300. Only
		// targets of at least MaxY reach the callback branch.
		return MaxY - 50 * (int.Parse(this.name) - 1);
	}
	
	private void Move()
	{
		if(this.transform.localPosition.y < GetDestinationY())
		{
			this.transform.localPosition = new Vector3(0, this.transform.localPosition.y + Speed * Time.deltaTime);
		}
		else 
		{
			// A WaitST of 0 means the wait has not started, so the first frame at the target
			// records the start time.
			if(WaitST == 0)
			{
				WaitST = Time.time;
			}
			if(Time.time - WaitST > WaitTime)
			{
				if(this.transform.localPosition.y >= MaxY)
				{
					if(SuspensionMoveEvent != null)
					{
						SuspensionMoveEvent();
					}
					if(this.transform.name == "0")
					{
						Destroy(this.gameObject);
					}
				}
			}
		}
	}
	
	void Update ()
	{
		this.Move ();
	}
}
