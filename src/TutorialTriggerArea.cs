/*
 * Forwards each trigger entry's colliding game object to the onTriggerEnter delegate.
 */
using UnityEngine;
using OBBENOR;
using BRAVANIA;
using core.unit;


public class TutorialTriggerArea : MonoBehaviour
{
	public BRAVANIA.UI.VoidDelegate onTriggerEnter;

	void OnTriggerEnter(Collider other){
		onTriggerEnter(other.gameObject);
	}
}
