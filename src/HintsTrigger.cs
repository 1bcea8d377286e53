/*
 * Turns itself off on the next frame after the Player enters it, but only if Movement.getEndPos
 * gives exactly this trigger's x and y. A ball passing through on its way to another cell leaves
 * it active.
 */
using UnityEngine;

public class HintsTrigger : MonoBehaviour 
{
	bool isHit;
	public Vector3 ballDestination;
	// Use this for initialization
	void Start () 
	{
		isHit = false;
	}
	// Update is called once per frame
	void Update () 
	{
		if(isHit)
		{
			transform.gameObject.SetActive(false);
		}
	}
	void OnTriggerEnter(Collider objectHit) 
	{
		if(objectHit.transform.tag == "Player") 
		{  
			ballDestination = objectHit.transform.gameObject.GetComponent<Movement>().getEndPos();

			if(ballDestination.x == transform.position.x) 
			{
				if(ballDestination.y == transform.position.y) 
				{
					isHit = true;
				}
			}
		}
	}
	
}
