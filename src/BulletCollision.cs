/*
 * Forwards each 2D trigger entry on this object to one registered callback, and ignores it when
 * none is set.
 */
using UnityEngine;

public class BulletCollision : MonoBehaviour {
    
    public delegate void CollisionCallback(Collider2D other);
    public event CollisionCallback callbackEvent;

    public void SetCallback(CollisionCallback info)
    {
        // Assigns rather than adds, so only the most recently set callback is kept.
        callbackEvent = info;
    }
    // Use this for initialization
    void Start()
    {

    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (callbackEvent != null)
        {
            callbackEvent(other);
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
}
