/*
 * Sets States.restartHelperTriggered when an object tagged Player enters this trigger.
 */
using UnityEngine;

public class restartMessage : MonoBehaviour 
{
	void Start () 
	{

	}
	void OnTriggerEnter(Collider objectHit) 
	{
		if(objectHit.transform.tag == "Player") 
		{  
			States.restartHelperTriggered = true;
		}
	}
}
