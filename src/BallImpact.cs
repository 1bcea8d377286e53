/*
 * Plays and places an impact particle effect: the D key restarts it, playback stops after 4
 * seconds, and direction turns and positions it beside the ball for a grid direction.
 */
using UnityEngine;

public class BallImpact : MonoBehaviour {

    public ParticleSystem impactParticles;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.D))
        {
            if (impactParticles.isPlaying)
            {
                impactParticles.Clear();
                impactParticles.Stop();
            }

            impactParticles.Play();
        }

        if(impactParticles.time > 4)
        {
            impactParticles.Stop();
        }
	}

    public void direction(int horizontalDirection, int verticalDirection, float ballPosX, float ballPosY)
    {
        // For example, direction (1, 0) gives Atan2(0, 1) = 0, minus 90, so -90 degrees about Y;
        // (0, 1) gives -90 - 90 = -180.
        float angle = Mathf.Atan2(-verticalDirection, horizontalDirection) * Mathf.Rad2Deg - 90;
        Debug.Log(angle - 90);
        transform.localRotation = Quaternion.identity;
        transform.Rotate(0, angle, 0);

        // Offsets the effect one unit against the horizontal direction but along the vertical one.
        transform.localPosition = new Vector3(ballPosX - horizontalDirection, ballPosY + verticalDirection, 0.0f);


    }
}
