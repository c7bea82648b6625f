using UnityEngine;

/// <summary>
/// Spawns the same hero kind in the secret level, using Controlador.escolher as the index.
/// </summary>
public class ControladorSecreto : MonoBehaviour
{
    public GameObject[] marios;
    public AudioSource coin;
    // Start is called before the first frame update
    void Start()
    {
        Instantiate(marios[Controlador.escolher], transform.position, Quaternion.identity);
    }
}
