/*
 * Holds the level as a 26 by 16 grid of tile types, with the scene object on each cell, and runs
 * the level's opening drop and fade. Start fills the grid from objects tagged Wall, Barrel, Crack
 * and Goal by rounding their x and y positions. The other methods let movement code ask what lies
 * at a cell or along a row or column, and change cells as pieces move. The first Update shows the
 * UI. Unless a completed level is opened on the first load, it then hides the ball, walls and
 * barrels, moves them back along z and sets them falling, while a black screen fades out along
 * fadeCurve.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class Level : MonoBehaviour 
{
	/// <summary>
	/// Crack is an intact crack and Hole a broken one, and the deadly and next-block queries treat
	/// the two differently.
	/// </summary>
	public enum Tile 
	{
		Empty = 0, 
		Block = 1, 
		Ball = 2,
		Barrel = 3,
		Crack = 4, 
		Hole = 5,
		Goal = 6 
	}

	public static bool freemode = true;

	/// <summary>
	/// Indexed [x, y]. Scene pieces must sit at rounded x 0 to 25 and y 0 to 15, or Start writes
	/// outside the arrays.
	/// </summary>
	Tile[,] levelLayout = new Tile[26,16];
	/// <summary>
	/// Runs parallel to levelLayout and holds the object on each cell. The setters below keep it in
	/// step, except changeObjectType.
	/// </summary>
	GameObject[,] gameObjectList = new GameObject[26,16];

	/// <summary>
	/// These arrays are replaced in Start by the tag searches, so values set in the Inspector are
	/// not kept.
	/// </summary>
	public GameObject[] walls;
	public GameObject[] barrels;
	public GameObject[] cracks;
	public GameObject[] goals;

	public int levelNumber;
	public int oneStarMoves;
	public int twoStarMoves;

	/// <summary>
	/// Static, so other scripts can read or set them. Update clears levelStart on its first frame
	/// and clears levelLoadIn once the drop is set up.
	/// </summary>
	public static bool levelStart;
	public static bool levelLoadIn;
	public static bool levelBegin;
	bool transitionFrom;
	public bool hideFade;
	GameObject fadeScreen;
	public AnimationCurve fadeCurve;
	float currentFade = 1;
	float currentFadeTime;

	void Start () 
	{
		for(int i=0; i<=25; i++) 
		{
			for(int j=0; j<=15; j++) 
			{
				levelLayout[i,j] = Tile.Empty;
				gameObjectList[i,j] = null;
			}
		}

		// Tags are registered in this order, so a later tag overwrites an earlier one on the same
		// cell: a goal sharing a wall's cell ends up as Goal.
		walls = GameObject.FindGameObjectsWithTag("Wall");
		foreach (var wall in walls) 
		{
			levelLayout[(int)Mathf.Round(wall.transform.position.x), (int)Mathf.Round(wall.transform.position.y)] = Tile.Block;
			gameObjectList[(int)Mathf.Round(wall.transform.position.x), (int)Mathf.Round(wall.transform.position.y)] = wall;
		}
		
		barrels = GameObject.FindGameObjectsWithTag("Barrel");
		foreach (var barrel in barrels) 
		{
			levelLayout[(int)Mathf.Round(barrel.transform.position.x), (int)Mathf.Round(barrel.transform.position.y)] = Tile.Barrel;
			gameObjectList[(int)Mathf.Round(barrel.transform.position.x), (int)Mathf.Round(barrel.transform.position.y)] = barrel;
		}
		
		cracks = GameObject.FindGameObjectsWithTag("Crack");
		foreach (var crack in cracks) 
		{
			levelLayout[(int)Mathf.Round(crack.transform.position.x), (int)Mathf.Round(crack.transform.position.y)] = Tile.Crack;

			// A crack already broken at load is stored as Hole, though its object is still
			// recorded on the cell.
			if(crack.GetComponent<Crack>().isCracked)
				levelLayout[(int)Mathf.Round(crack.transform.position.x), (int)Mathf.Round(crack.transform.position.y)] = Tile.Hole;

			gameObjectList[(int)Mathf.Round(crack.transform.position.x), (int)Mathf.Round(crack.transform.position.y)] = crack;
		}
		
		goals = GameObject.FindGameObjectsWithTag("Goal");
		foreach (var goal in goals) 
		{
			levelLayout[(int)Mathf.Round(goal.transform.position.x), (int)Mathf.Round(goal.transform.position.y)] = Tile.Goal;
			gameObjectList[(int)Mathf.Round(goal.transform.position.x), (int)Mathf.Round(goal.transform.position.y)] = goal;
		}
		
		States.currentLevelPlayed = SceneManager.GetActiveScene().buildIndex;

		fadeScreen = GameObject.FindGameObjectWithTag("Fadescreen");
		fadeScreen.GetComponent<Image>().color = new Color(0, 0, 0, currentFade);

		levelStart = true;
		levelLoadIn = true;
		transitionFrom = true;
		States.exit = false;
		// Opening a completed level while firstTimeLoadedLevel is set marks it completed and skips
		// the drop, but the fade still runs.
		if(States.levelCompleted[SceneManager.GetActiveScene().buildIndex-States.levelsBeforeStart] && States.firstTimeLoadedLevel) 
		{
			States.isLevelCompleted = true;
			levelLoadIn = false;
		}
		else 
		{
			States.isLevelCompleted = false;
		}

		if(States.firstTimeLoadedLevel) 
		{
			PlayerPrefsX.SetBool("firstTimeLoadedLevel", false);
			States.firstTimeLoadedLevel = false;
		}
	}

	void Update ()
	{
		if(levelStart) 
		{
			transitionFrom = true;
			States.hideUI = false;
			levelStart = false;
		}

		if(levelLoadIn) 
		{
			// Each piece is hidden, reset to its start position, moved back along z (ball and
			// barrels by 60, walls by 40) and handed that position to fall from.
			GameObject ball = GameObject.FindWithTag("Player");
			ball.GetComponent<Renderer>().enabled = false;
			ball.GetComponent<BallFall>().startingBallPos();
			ball.GetComponent<BallFall>().setSpeed(1f);
			ball.transform.position -= new Vector3(0, 0, 60);
			ball.GetComponent<BallFall>().setFallingPos(ball.transform.position, 0.3f);

			foreach(var wall in walls) 
			{
				BlockFall currentWall = wall.GetComponent<BlockFall>();

				currentWall.startingBlockPos();		
				wall.GetComponent<Renderer>().enabled = false;

				int currentWallX = (int)Mathf.Round(wall.transform.position.x);
				int currentWallY = (int)Mathf.Round(wall.transform.position.y);

				// A wall without a speed picks a random one from 1 to 1.6 and gives it to
				// neighbouring walls that have none. A neighbour that already has a speed replaces
				// the value, so touching walls tend to share a speed. With neighbours A (speed 0)
				// and then B (speed 1.2), A gets the random value and the wall gets 1.2.
				if(currentWall.getSpeed() == 0) 
				{
					float speed = UnityEngine.Random.Range(1f, 1.6f);

					List<GameObject> blocksAround = getBlocksAroundABlock(currentWallX, currentWallY);
					if(blocksAround.Count > 0) 
					{
						foreach(var currentBlock in blocksAround) 
						{
							if(currentBlock.GetComponent<BlockFall>().getSpeed() == 0) 
							{
								currentBlock.GetComponent<BlockFall>().setSpeed(speed);
							}
							else 
							{
								speed = currentBlock.GetComponent<BlockFall>().getSpeed();
							}
						}
					}
					currentWall.setSpeed(speed);
				}
				wall.transform.position -= new Vector3(0, 0, 40);
				currentWall.setFallingPos(wall.transform.position, 0f); 
			}

			foreach(var barrel in barrels) 
			{
				BarrelFall currentBarrel = barrel.GetComponent<BarrelFall>();
				currentBarrel.startingBlockPos();
				barrel.GetComponent<Renderer>().enabled = false;
				barrel.GetComponent<BarrelFall>().setSpeed(1f);
				barrel.transform.position -= new Vector3(0, 0, 60); 
				barrel.GetComponent<BarrelFall>().setFallingPos(barrel.transform.position, 0.1f);
			}

			levelLoadIn = false;
		}

		if(transitionFrom) 
		{
			// If the screen was hidden, it is reset to fully black and shown before the fade
			// continues.
			if(!fadeScreen.activeSelf) 
			{
				currentFade = 1;
				fadeScreen.GetComponent<Image>().color = new Color(0, 0, 0, currentFade);
				fadeScreen.SetActive(true);
			}
			float end = 0;
			currentFadeTime += Time.deltaTime;
			float currentFadeTimeCurve = fadeCurve.Evaluate(currentFadeTime);
			// Alpha goes from currentFade to 0 as the curve goes from 0 to 1, so a curve value of
			// 0.25 on a start of 1 gives 0.75.
			float lerpedValue = Mathf.Lerp(currentFade, end, currentFadeTimeCurve);
			fadeScreen.GetComponent<Image>().color = new Color(0, 0, 0, lerpedValue);

			// The fade ends only when the curve evaluates to exactly 1, so fadeCurve has to reach
			// 1.
			if(currentFadeTimeCurve == 1) 
			{
				fadeScreen.SetActive(false);
				transitionFrom = false;
				currentFade = 0;
				currentFadeTime = 0;
			}
		}
		// Hides the screen at once. If a fade is still running, the next frame finds the screen
		// inactive and shows it again at full black.
		if(hideFade)
		{
			fadeScreen.SetActive(false);
			hideFade = false;
		}
	}

	/// <summary>
	/// Barrels count as blocks here, and cells off the grid count as free.
	/// </summary>
	public bool isBlockAtPos(int x, int y) 
	{
		if(x > -1 && x < 26 && y > -1 && y < 16) 
		{
			if(levelLayout[x,y] == Tile.Block || levelLayout[x,y] == Tile.Barrel) 
			{
				return true;
			}
			return false;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Like isBlockAtPos, but also true on a Hole; an intact Crack is not deadly.
	/// </summary>
	public bool isSomethingDeadlyAtPos(int x, int y) 
	{
		if(x > -1 && x < 26 && y > -1 && y < 16) 
		{
			if(levelLayout[x,y] == Tile.Block || levelLayout[x,y] == Tile.Barrel || levelLayout[x,y] == Tile.Hole) 
			{
				return true;
			}
			return false;
		}
		else 
		{
			return false;
		}
	}
	
	/// <summary>
	/// Scans along one axis, starting with the given cell itself, and returns the object on the
	/// first non-empty cell. It returns null when nothing is found or when the direction is
	/// diagonal or zero. The start cell is not bounds-checked, so it must be on the grid.
	/// </summary>
	public GameObject getFirstObjectInDirection(int x2, int y2, int directionX, int directionY) 
	{
		if(directionY == 0) 
		{
			if(directionX > 0) 
			{
				for(int i=x2; i<26; i++) 
				{
					if(levelLayout[i,y2] != Tile.Empty) 
					{
						return gameObjectList[i,y2];
					}
				}
			}
			if(directionX < 0) 
			{
				for(int i=x2; i>=0; i--) 
				{
					if(levelLayout[i,y2] != Tile.Empty) 
					{
						return gameObjectList[i,y2];
					}
				}
			}
		}

		if(directionX == 0) 
		{
			if(directionY > 0) 
			{
				for(int i=y2; i<16; i++) 
				{
					if(levelLayout[x2,i] != Tile.Empty) 
					{
						return gameObjectList[x2,i];
					}
				}
			}
			if(directionY < 0) 
			{
				for(int i=y2; i>=0; i--) 
				{
					if(levelLayout[x2,i] != Tile.Empty) 
					{
						return gameObjectList[x2,i];
					}
				}
			}
		}
		
		return null;
	}

	/// <summary>
	/// Uses the same scan as getFirstObjectInDirection but returns the tile type, or Empty when
	/// nothing is found.
	/// </summary>
	public Tile getFirstTypeInDirection(int x2, int y2, int directionX, int directionY) 
	{
		if(directionY == 0) 
		{
			if(directionX > 0) 
			{
				for(int i=x2; i<26; i++) 
				{
					if(levelLayout[i,y2] != Tile.Empty) 
					{
						return levelLayout[i,y2];
					}
				}
			}
			if(directionX < 0) 
			{
				for(int i=x2; i>=0; i--) 
				{
					if(levelLayout[i,y2] != Tile.Empty) 
					{
						return levelLayout[i,y2];
					}
				}
			}
		}

		if(directionX == 0) 
		{
			if(directionY > 0) 
			{
				for(int i=y2; i<16; i++) 
				{
					if(levelLayout[x2,i] != Tile.Empty) 
					{
						return levelLayout[x2,i];
					}
				}
			}
			if(directionY < 0) 
			{
				for(int i=y2; i>=0; i--) 
				{
					if(levelLayout[x2,i] != Tile.Empty) 
					{
						return levelLayout[x2,i];
					}
				}
			}
		}
		
		return Tile.Empty;
	}

	/// <summary>
	/// True when a Goal comes before any Block or Barrel on the scan line, with cracks and holes
	/// passed over. From (2, 4) moving +x with a Hole at x 4 and a Goal at x 6, the result is true.
	/// </summary>
	public bool isGoalInDirection(int x2, int y2, int directionX, int directionY) 
	{
		if(directionY == 0) 
		{
			if(directionX > 0) 
			{
				for(int i=x2; i<26; i++) 
				{
					if(levelLayout[i,y2] == Tile.Block || levelLayout[i,y2] == Tile.Barrel) 
					{
						return false;
					}
					if(levelLayout[i,y2] == Tile.Goal) 
					{
						return true;	
					}
				}
			}
			if(directionX < 0) 
			{
				for(int i=x2; i>=0; i--) 
				{
					if(levelLayout[i,y2] == Tile.Block || levelLayout[i,y2] == Tile.Barrel) 
					{
						return false;
					}
					if(levelLayout[i,y2] == Tile.Goal) 
					{
						return true;	
					}
				}
			}
		}
		else if(directionX == 0) 
		{
			if(directionY > 0) 
			{
				for(int i=y2; i<16; i++) 
				{
					if(levelLayout[x2,i] == Tile.Block || levelLayout[x2,i] == Tile.Barrel) 
					{
						return false;
					}
					if(levelLayout[x2,i] == Tile.Goal) 
					{
						return true;	
					}
				}
			}
			if(directionY < 0) 
			{
				for(int i=y2; i>=0; i--) 
				{
					if(levelLayout[x2,i] == Tile.Block || levelLayout[x2,i] == Tile.Barrel) 
					{
						return false;
					}
					if(levelLayout[x2,i] == Tile.Goal) 
					{
						return true;	
					}
				}
			}
		}
		
		return false;
	}

	/// <summary>
	/// Only a first object tagged Barrel gives an answer, through its basicMovement.getRollToPos;
	/// anything else gives false.
	/// </summary>
	public bool barrelMovingInDirection(int x2, int y2, int directionX, int directionY) 
	{
		GameObject currentCheck = getFirstObjectInDirection(x2, y2, directionX, directionY);
		if(currentCheck != null && currentCheck.tag == "Barrel") 
		{
			return currentCheck.GetComponent<basicMovement>().getRollToPos();
		}
		return false;
	}

	/// <summary>
	/// Returns the cell of the first Block or Barrel, or the cell just past the first Hole. With
	/// nothing on the line it returns a point off the grid: (36, y), (-10, y), (x, 26) or (x, -10).
	/// From (3, 5) moving +x with a Hole at x 6, the result is (7, 5). A diagonal or zero direction
	/// gives (0, 0).
	/// </summary>
	public Vector2 nextBlockFromPos(int x2, int y2, int directionX, int directionY) 
	{
		if(directionY == 0) 
		{
			if(directionX > 0) 
			{
				for(int i=x2; i<26; i++) 
				{
					if(levelLayout[i,y2] == Tile.Block || levelLayout[i,y2] == Tile.Barrel) 
					{
						return new Vector2(i, y2);
					}
					else if(levelLayout[i,y2] == Tile.Hole) 
					{
						return new Vector2(i+1, y2);
					}
				}
				return new Vector2(36, y2);
			}
			if(directionX < 0) 
			{
				for(int i=x2; i>=0; i--) 
				{
					if(levelLayout[i,y2] == Tile.Block || levelLayout[i,y2] == Tile.Barrel) 
					{	
						return new Vector2(i, y2);
					}
					else if(levelLayout[i,y2] == Tile.Hole) 
					{
						return new Vector2(i-1, y2);
					}
				}
				return new Vector2(-10, y2);
			}
		}

		if(directionX == 0) 
		{
			if(directionY > 0) 
			{
				for(int i=y2; i<16; i++) 
				{
					if(levelLayout[x2,i] == Tile.Block || levelLayout[x2,i] == Tile.Barrel) 
					{
						return new Vector2(x2, i);
					}
					else if(levelLayout[x2,i] == Tile.Hole) 
					{
						return new Vector2(x2, i+1);
					}
				}
				return new Vector2(x2, 26);
			}
			if(directionY < 0) 
			{
				for(int i=y2; i>=0; i--) 
				{
					if(levelLayout[x2,i] == Tile.Block || levelLayout[x2,i] == Tile.Barrel) 
					{
						return new Vector2(x2, i);
					}
					else if(levelLayout[x2,i] == Tile.Hole) 
					{
						return new Vector2(x2, i-1);
					}
				}
				return new Vector2(x2, -10);
			}
		}
		
		return new Vector2(0,0);
	}

	/// <summary>
	/// Collects the Block objects on the up to eight cells around (x, y), skipping cells off the
	/// grid. Barrels are not included, and a centre off the grid gives an empty list.
	/// </summary>
	public List<GameObject> getBlocksAroundABlock(int x, int y) 
	{
		List<GameObject> blocks = new List<GameObject>();
		if(x > -1 && x < 26 && y > -1 && y < 16) 
		{
			if(x+1 < 26) 
			{
				if(levelLayout[x+1, y] == Tile.Block) 
				{
					blocks.Add(gameObjectList[x+1, y]);
				}
				if(y-1 > -1 && levelLayout[x+1, y-1] == Tile.Block) 
				{
					blocks.Add(gameObjectList[x+1, y-1]);
				}
			}
			if(y-1 > -1) 
			{
				if(levelLayout[x, y-1] == Tile.Block) 
				{
					blocks.Add(gameObjectList[x, y-1]);
				}
				if(x-1 > -1 && levelLayout[x-1, y-1] == Tile.Block) 
				{
					blocks.Add(gameObjectList[x-1, y-1]);
				}
			}
			if(x-1 > -1) 
			{
				if(levelLayout[x-1, y] == Tile.Block) 
				{
					blocks.Add(gameObjectList[x-1, y]);
				}
				if(y+1 < 16 && levelLayout[x-1, y+1] == Tile.Block) 
				{
					blocks.Add(gameObjectList[x-1, y+1]);
				}
			}
			if(y+1 < 16) 
			{
				if(levelLayout[x, y+1] == Tile.Block) 
				{
					blocks.Add(gameObjectList[x, y+1]);
				}
				if(x+1 < 26 && levelLayout[x+1, y+1] == Tile.Block) 
				{
					blocks.Add(gameObjectList[x+1, y+1]);
				}
			}
		}
		return blocks;
	}

	/// <summary>
	/// There is no bounds check here, so both coordinates must be on the grid.
	/// </summary>
	public void setEmptyAtPos(int x, int y) 
	{
		levelLayout[x,y] = Tile.Empty;
		gameObjectList[x,y] = null;
	}
	/// <summary>
	/// Changes only the tile type at the object's rounded position; the object recorded on that
	/// cell stays as it was.
	/// </summary>
	public void changeObjectType(Tile tileType, GameObject gameObject) 
	{
		Vector3 myPos = gameObject.transform.position;
		levelLayout[(int)Mathf.Round(myPos.x), (int)Mathf.Round(myPos.y)] = tileType;
	}
	public void setObjectAtPos(int x, int y, Tile tileType, GameObject gameObject) 
	{
		levelLayout[x,y] = tileType;
		gameObjectList[x,y] = gameObject;
	}

	/// <summary>
	/// Off-grid cells read as Empty.
	/// </summary>
	public Tile getObjectTypeAtPos(int x, int y) 
	{
		if(x > -1 && x < 26 && y > -1 && y < 16) 
		{
			return levelLayout[x,y];
		}
		return Tile.Empty;
	}
		
	/// <summary>
	/// Off-grid cells give null.
	/// </summary>
	public GameObject getObjectAtPos(int x, int y) 
	{
		if(x > -1 && x < 26 && y > -1 && y < 16) 
		{
			return gameObjectList[x,y];
		}
		
		return null;
	}
}
