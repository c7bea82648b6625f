using UnityEngine;

/// <summary>
/// Holds a raycast result and an object array that no method here reads or writes.
/// </summary>
public class Bandeira : MonoBehaviour
{
    RaycastHit2D ray;
    public GameObject[] obj;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }
}
