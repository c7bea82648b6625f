/*
 * A kill zone. A hero touching it loses a life and reloads the Loading scene, and any other object
 * touching it is destroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Respawn : MonoBehaviour
{    
    private void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag.Equals("Player") || col.gameObject.tag.Equals("MarioImune"))
        {
            ControladorIU.vida -= 1;
            SceneManager.LoadScene("Loading"); 
        }
        else
        {
            Destroy(col.gameObject);
        }
    }
}
