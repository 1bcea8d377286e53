/*
 * Stops a ball or barrel that enters this trigger by snapping it to its rounded grid cell. When
 * this object is a barrel, it also pushes this barrel away from the hit. A ball is recognised by
 * its name and barrels by their tag. Barrels share the basicMovement.impactFirst flag: a ball hit
 * sets it on this barrel, a barrel-to-barrel hit uses it to pick which barrel is stopped, and
 * OnTriggerExit clears it.
 */
using UnityEngine;

public class Impact : MonoBehaviour 
{
	void Start () {

	}
	void Update () {

	}

	void OnTriggerEnter(Collider objectHit) 
	{
		if(objectHit.transform.name == "Ball") 
		{  
			// Gives the offset of the mover from this object in whole cells. A ball at (4.4, 7)
			// entering a barrel at (5, 7) gives -1 and 0, so the barrel is bounced with (1, 0),
			// away from the ball.
			int previousDX = (int)(Mathf.Round(objectHit.transform.position.x) - Mathf.Round(transform.position.x));
			int previousDY = (int)(Mathf.Round(objectHit.transform.position.y) - Mathf.Round(transform.position.y));

			int posX = (int)Mathf.Round(objectHit.transform.position.x);
			int posY = (int)Mathf.Round(objectHit.transform.position.y);
			float posZ = objectHit.transform.position.z;
			
			objectHit.transform.GetComponent<Movement>().setPos(new Vector3(posX, posY, posZ), previousDX, previousDY);
			objectHit.transform.GetComponent<Movement>().stopMoving();
			
			if(transform.tag == "Barrel") 
			{
				Debug.Log(previousDX + "," + previousDY);

				transform.gameObject.GetComponent<basicMovement>().impactFirst = true;

				// A barrel with x rotation 0 and z rotation 90 or 270 only bounces from a hit
				// along y, and one with z rotation 0 or 180 only from a hit along x; any other hit
				// just leaves the ball stopped. A barrel with x rotation 90 uses rotateBounce for
				// any direction.
				if(Mathf.Round(transform.localEulerAngles.x) == 0) 
				{
					if(Mathf.Round(transform.localEulerAngles.z) == 90 || Mathf.Round(transform.localEulerAngles.z) == 270) 
					{
						if(previousDX == 0) 
						{
							transform.GetComponent<basicMovement>().bounce(-previousDX, -previousDY);
						}
					}

					if(Mathf.Round(transform.localEulerAngles.z) == 0 || Mathf.Round(transform.localEulerAngles.z) == 180) 
					{
						if(previousDY == 0) 
						{
							transform.GetComponent<basicMovement>().bounce(-previousDX, -previousDY);
						}
					}
				} 
				else if(Mathf.Round(transform.localEulerAngles.x) == 90) 
				{
					transform.GetComponent<basicMovement>().rotateBounce(-previousDX, -previousDY);
				}
			}
		}

		if(objectHit.transform.tag == "Barrel") 
		{  
			int previousDX = (int)(Mathf.Round(objectHit.transform.position.x) - Mathf.Round(transform.position.x));
			int previousDY = (int)(Mathf.Round(objectHit.transform.position.y) - Mathf.Round(transform.position.y));

			int posX = (int)Mathf.Round(objectHit.transform.position.x);
			int posY = (int)Mathf.Round(objectHit.transform.position.y);
			float posZ = objectHit.transform.position.z;
			
			if(transform.tag == "Barrel") 
			{
				// If this barrel is not yet marked, the incoming barrel is marked. Only a marked
				// incoming barrel is snapped, stopped and made to push this one, so an unmarked
				// barrel entering an already marked one is left alone here.
				if(!transform.gameObject.GetComponent<basicMovement>().impactFirst)
				{
					objectHit.gameObject.GetComponent<basicMovement>().impactFirst = true;
				}

				if(objectHit.gameObject.GetComponent<basicMovement>().impactFirst) 
				{
					objectHit.transform.GetComponent<basicMovement>().setPos(new Vector3(posX, posY, posZ));
					objectHit.transform.GetComponent<basicMovement>().stopMoving();

					if(Mathf.Round(transform.localEulerAngles.x) == 0) 
					{
						if(Mathf.Round(transform.localEulerAngles.z) == 90 || Mathf.Round(transform.localEulerAngles.z) == 270) 
						{
							if(previousDX == 0) 
							{
								transform.GetComponent<basicMovement>().bounce(-previousDX, -previousDY);
							}
						}

						if(Mathf.Round(transform.localEulerAngles.z) == 0 || Mathf.Round(transform.localEulerAngles.z) == 180) 
						{
							if(previousDY == 0) 
							{
								transform.GetComponent<basicMovement>().bounce(-previousDX, -previousDY);
							}
						}
					} 
					else if(Mathf.Round(transform.localEulerAngles.x) == 90) 
					{
						transform.GetComponent<basicMovement>().rotateBounce(-previousDX, -previousDY);
					}
				}
			} 
			else 
			{
				// When the target is not tagged Barrel, the incoming barrel is simply stopped on
				// its cell.
				objectHit.transform.GetComponent<basicMovement>().setPos(new Vector3(posX, posY, posZ));
				objectHit.transform.GetComponent<basicMovement>().stopMoving();
			}
		}
	}

	void OnTriggerExit(Collider objectHit) 
	{
		// Clears the leaving barrel's mark, so its next barrel hit starts unmarked.
		if(objectHit.transform.tag == "Barrel" && transform.tag == "Barrel" && objectHit.gameObject.GetComponent<basicMovement>().impactFirst)
		{
			objectHit.gameObject.GetComponent<basicMovement>().impactFirst = false;
		}
	}


}
