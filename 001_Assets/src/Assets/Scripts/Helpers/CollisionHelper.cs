/*
 * Forwards one kind of trigger event from this object's collider to a target object as a
 * CollisionData message tagged with this helper's layer. The inspector sets the target, the layer,
 * and which one of enter, stay or exit is reported; the other two are ignored. The layer is also
 * written to this GameObject, but only at the end of the first frame.
 */
using UnityEngine;
using System.Collections;

public class CollisionHelper : MonoBehaviour
{
	public enum TriggerType
	{
		type_onTriggerEnter,
		type_onTriggerStay,
		type_onTriggerExit
	}
	
	public enum CollisionLayer
	{
		/// <summary>
		/// These values are Unity layer indexes and are cast straight into gameObject.layer.
		/// </summary>
		layer_enemy			= 8,
		layer_attack		= 9,
		layer_guy			= 10,
		layer_boat 			= 11,
		layer_collectible	= 12,
		layer_projectile	= 13,
		layer_laser			= 14
	}    
	
	[SerializeField] private GameObject target;
	[SerializeField] private CollisionLayer _collisionLayer = CollisionLayer.layer_enemy;
    
    public CollisionLayer collisionLayer
    {
        get
        {
            return this._collisionLayer;
        }
    }

	[SerializeField] private TriggerType triggerType = TriggerType.type_onTriggerStay;

	public void Start()
	{
		StartCoroutine(StartHelper());
	}

	/// <summary>
	/// The layer is set only after the first frame ends, so triggers in that frame run under the
	/// object's earlier layer.
	/// </summary>
	public IEnumerator StartHelper()
	{
		yield return new WaitForEndOfFrame();
		gameObject.layer = (int)_collisionLayer;
	}
	
	public void OnTriggerEnter (Collider other) 
	{
		if (triggerType == TriggerType.type_onTriggerEnter) 
		{
			if (target != null)
			{
				CollisionData data = new CollisionData (other, _collisionLayer);
				
				// With DontRequireReceiver, a target that has no handler for the message raises no
				// error.
				target.SendMessage ("OnHandleTriggerEnter", data, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public void OnTriggerStay(Collider other) 
	{
		if (triggerType == TriggerType.type_onTriggerStay) 
		{
			if (target != null)
			{
				CollisionData data = new CollisionData (other, _collisionLayer);
				
				target.SendMessage ("OnHandleTriggerStay", data, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public void OnTriggerExit(Collider other) 
	{
		if (triggerType == TriggerType.type_onTriggerExit) 
		{
			if (target != null)
			{
				CollisionData data = new CollisionData (other, _collisionLayer);
				
				target.SendMessage ("OnHandleTriggerExit", data, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
