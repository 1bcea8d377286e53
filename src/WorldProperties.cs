using UnityEngine;

/// <summary>
/// Data holder for a selectable world: its number and whether it is selected.
/// </summary>
public class WorldProperties : MonoBehaviour
{
    public int worldNumber;
    public bool isSeleceted = false;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
