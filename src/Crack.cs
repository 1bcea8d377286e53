/*
 * Runs a floor tile that cracks and then becomes a hole. When something leaves an intact tile,
 * Level is told to make it a Hole and the crack sound and animation start, which sets isCracking.
 * Each frame, isCracked decides which of the crack and hole children is shown. Once the tile is
 * cracking or cracked, the first player or barrel to enter it fills it: water holes splash and
 * call rollInWaterHole, the others call rollInHole. A player that leaves an unfilled cracked hole
 * sets States.lost.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Crack : MonoBehaviour {
    public bool isCracked;
    public bool isCracking;
    public GameObject crack;
    public GameObject hole;
    private bool filled = false;
    private Level levelController;
    public bool isWater = false;
    public AudioClip waterSplashSound;

    // Use this for initialization
    void Start()
    {
        levelController = GameObject.Find("MotherBrain").GetComponent<Level>();
        // The start state is read from which child is visible; if neither is active, isCracked
        // keeps its value from the inspector.
        if (crack.activeSelf)
        {
            isCracked = false;
        } else if (hole.activeSelf)
        {
            isCracked = true;
        }
    }
	
	// Update is called once per frame
	void Update()
    {
        if (!isCracked)
        {
            if (!crack.activeSelf || hole.activeSelf)
            {
                crack.SetActive(true);
                hole.SetActive(false);
            }
            
        }
        if(isCracked)
        {
            if (crack.activeSelf || !hole.activeSelf)
            {
                crack.SetActive(false);
                hole.SetActive(true);
            }
        }
    }

    void OnTriggerEnter(Collider objectHit)
    {
        // isCracking counts too, so a ball that enters while the crack animation is still running
        // falls in.
        if (isCracked || isCracking)
        {
            // filled makes the tile take only one object, and contacts are ignored while
            // Level.levelLoadIn is set.
            if (!filled && !Level.levelLoadIn)
            {
                if (objectHit.tag == "Player")
                {
                    if (isWater)
                    {
                        // The player's second child is expected to hold the splash particles; a
                        // barrel uses its first child.
                        objectHit.transform.GetChild(1).gameObject.GetComponent<ParticleSystem>().Play();
                        objectHit.transform.gameObject.GetComponent<Movement>().rollInWaterHole(transform.position);
                        transform.GetComponent<AudioSource>().PlayOneShot(waterSplashSound);
                        filled = true;
                    } else
                    {
                        objectHit.transform.gameObject.GetComponent<Movement>().rollInHole(transform.position);
                        if (transform.GetComponent<SoundMixer>()!=null)
                        {
                            transform.GetComponent<SoundMixer>().playBounce();
                        }
                        filled = true;
                    }

                }

                if (objectHit.tag == "Barrel")
                {
                    objectHit.transform.gameObject.GetComponent<basicMovement>().rollInWaterHole(transform.position);
                    // The splash effects are skipped once the level is complete, but the barrel
                    // still rolls in and fills the hole.
                    if (!States.isLevelCompleted)
                    {
                        objectHit.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().Play();
                        transform.GetComponent<AudioSource>().PlayOneShot(waterSplashSound);
                    }
                    
                    filled = true;
                }
            }
        }
    }

    void OnTriggerExit(Collider objectHit)
    {
        if (isCracked && !filled && objectHit.tag == "Player")
        {
            States.lost = true;
        }

        // Any collider leaving an intact tile cracks it, not only the player, and every such exit
        // repeats this until the animation sets isCracked.
        if (!isCracked)
        {
            levelController.changeObjectType(Level.Tile.Hole, transform.gameObject);
            crack.GetComponent<AudioSource>().Play();
            crack.GetComponent<AudioSource>().pitch = Random.Range(1.1f, 1.3f);
            crack.GetComponent<Animator>().SetBool("IsHit", true);
            isCracking = true;
        }
    }
}
