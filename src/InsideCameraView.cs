/*
 * Sets States.lost once this object's collider bounds leave the main camera's view. The frustum
 * planes are computed only at Start, so camera moves after that are not followed.
 */
using UnityEngine;

public class InsideCameraView : MonoBehaviour
{
    private Collider ballCollider;
    private Camera cam;
    private Plane[] planes;

    bool isOutOfBounds;	

    void Start()
    {
        cam = Camera.main;
        planes = GeometryUtility.CalculateFrustumPlanes(cam);
        ballCollider = transform.GetComponent<Collider>();
    }

    void Update()
    {       
        if(!isOutOfBounds) 
        {
            if (!GeometryUtility.TestPlanesAABB(planes, ballCollider.bounds))
            {
                States.lost = true;
                isOutOfBounds = true;
            }
        }
    }

}
