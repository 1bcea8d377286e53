using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps the view width of a 16:9 design on narrower screens by widening the camera vertically.
/// </summary>
public class AspectRatio : MonoBehaviour {

    void Awake() {

        float ratio = (float)Screen.width / Screen.height;
        // Values below 1 mean narrower than the reference. For example, a 4:3 screen gives
        // 1.333/1.778 ≈ 0.75, and the size is divided by it.
        float aspectratio = ratio / 1.778027f; 
        Camera cam = GetComponent<Camera>();

        if (cam.orthographic)
        {
            if (aspectratio < 1.0f)
            {
                cam.orthographicSize = cam.orthographicSize / aspectratio;
            }
            
        }
        else
        {
            if (aspectratio < 1.0f)
            {
                // The view width is kept when the tangent of half the vertical angle is divided.
                cam.fieldOfView = 2f * Mathf.Atan(Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad) / aspectratio) * Mathf.Rad2Deg;
                // Stored so world selection can restore this zoom. It is only written for narrower
                // screens.
                States.worldSelectZoom = cam.fieldOfView;
            }

        }
    }
        
    // Update is called once per frame
    void Update () {
	
	}
}
