/*
 * Shows each level's hints up to a saved count and reveals one more each time X is pressed. The
 * count is kept in States.levelAllHintsShown at the slot buildIndex minus
 * States.levelsBeforeStart. Each reveal raises that count and saves the whole list with
 * PlayerPrefsX. Start also puts the number of hint slots into States.hintsInLevel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Hints : MonoBehaviour 
{
	public List<GameObject> hints;
	Scene currentScene;

	void Start () 
	{
		currentScene = SceneManager.GetActiveScene();
		// A saved count of 2 activates hints[0] and hints[1] and hides the rest, while a count of
		// 0 hides every hint.
		if(States.levelAllHintsShown[currentScene.buildIndex-States.levelsBeforeStart] > 0) 
		{
			for(int i=0; i<hints.Count; i++) 
			{
				if (hints[i] != null)
				{
					if(States.levelAllHintsShown[currentScene.buildIndex-States.levelsBeforeStart] > i)
					{
						hints[i].SetActive(true);
					}
					else
					{
						hints[i].SetActive(false);
					}
				}
			}
		}
		else
		{
			foreach (var hint in hints)
			{
				if(hint != null)
				{
					hint.SetActive(false);
				}
			}
		}
		States.hintsInLevel = hints.Count;
	}
	
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.X))
		{
			showHints();
		}
	}

	public GameObject getHintObject()
	{	
		// Scans from the first unrevealed slot for an inactive hint. It gives null once the count
		// reaches the list size, or when it meets a null slot.
		if(States.levelAllHintsShown[currentScene.buildIndex-States.levelsBeforeStart] < hints.Count)
		{
			for(int i=States.levelAllHintsShown[currentScene.buildIndex-States.levelsBeforeStart]; i<hints.Count; i++) 
			{
				if(hints[i] != null)
				{
					if(!hints[i].activeSelf)
					{
						return hints[i];
					}
				}
				else 
				{
					return null;
				}
			}
		}
		else
		{
			return null;
		}
		return null;
	}
	public void showHints() 
	{
		if(getHintObject() != null) 
		{
			getHintObject().SetActive(true);
			States.levelAllHintsShown[currentScene.buildIndex-States.levelsBeforeStart]++;
			PlayerPrefsX.SetIntArray("levelAllHintsShown", States.levelAllHintsShown.ToArray());
		}
	}
}
