/*
 * While States.restartHelperSeen is set, each frame destroys every listed restart helper object
 * whose entry is not null.
 */
using System.Collections.Generic;
using UnityEngine;

public class Helpers : MonoBehaviour 
{
	public List<GameObject> restartHelper = new List<GameObject>(); 
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
		if(States.restartHelperSeen) 
		{
			for(int i=0; i<restartHelper.Count; i++) 
			{
				if(restartHelper[i] != null) 
				{
					Destroy(restartHelper[i].gameObject);
				}
			}
		}
	}
}
