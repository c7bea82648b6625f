using UnityEngine;
using UnityEngine.SceneManagement;
public class Menu : MonoBehaviour
{
    
    // Start is called before the first frame update
    void Start()
    {
        // Lives reset to 3 each time the menu opens, so a new game starts fresh.
        ControladorIU.vida = 3;
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Return))
        {
            // The loading screen shows the lives and then loads the level.
            SceneManager.LoadScene("Loading", LoadSceneMode.Single);
        }
        
    }

}
