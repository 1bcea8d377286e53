using UnityEngine;

// Allows us to use SnapToGrid from the editor
[ExecuteInEditMode]
public class SnapToGrid : MonoBehaviour
{
    public float depth;
    public float snapValue = 1.0f; // Will snap every 1 units. Can be changed to 0.5f for half units etc.
    // Use this for initialization
    void Start() {
       
    }

    // Update is called once per frame
    void Update()
    {
        // With snapValue 0.5, rec is 2, and x=1.3 snaps to 1.5. A snapValue of zero is not
        // handled.
        float rec = 1.0f / snapValue;
        float snappedPos = Mathf.Round(transform.position.x * rec) / rec;
        float snappedYPos = Mathf.Round(transform.position.y * rec) / rec;
        // Z is forced to depth, not snapped.
        float snappedZPos = depth;
        transform.position = new Vector3(snappedPos, snappedYPos, snappedZPos);

        // Destroy this script
        if (Application.isPlaying)
        {
            Destroy(this);
        }
    }
}
