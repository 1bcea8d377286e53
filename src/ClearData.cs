/*
 * Wipes all saved progress when clearAll is called, and runs it while the 0 key is held. It
 * empties the States progress lists, deletes every PlayerPrefs key, writes back default hints and
 * a non-premium flag, then refreshes the cache and world UI.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClearData : MonoBehaviour {

	public WorldSelect worldController;
	
	// Use this for initialization
	void Start(){
		
	}
	
	// Update is called once per frame
	void Update () {
		// GetKey is true on every frame the key is held, so clearAll runs repeatedly.
		if(Input.GetKey(KeyCode.Alpha0))
			clearAll();
	}

	public void clearAll()
	{
		States.levelCompleted = new List<bool>();
		States.levelAllDiamonds = new List<bool>();
		States.levelAllNumbers = new List<int>();
		States.levelAllStars = new List<int>();
		States.levelAllMoves = new List<int>();
		States.levelAllHintsShown = new List<int>();
		States.diamondLevelUnlockInWorld = new List<int>();
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("Hints",States.hintAmountDefault);
		States.isPremium = false;
		PlayerPrefsX.SetBool("Premium",States.isPremium);
		States.cacheUpdate();
		worldController.UIUpdate();
	}
}
