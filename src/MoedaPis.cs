/*
 * A coin collected by touch. When a Player or MarioImune collider enters its trigger, it plays the
 * coin sound from ControladorSecreto, adds 200 points, counts one coin and destroys itself.
 */
using UnityEngine;

public class MoedaPis : MonoBehaviour
{
    private ControladorIU cIU;
    private ControladorSecreto cS;
    // Start is called before the first frame update
    void Start()
    {
        cIU = FindObjectOfType<ControladorIU>();
        cS = FindObjectOfType<ControladorSecreto>();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag.Equals("Player") || col.gameObject.tag.Equals("MarioImune"))
        {
            cS.coin.Play();
            cIU.Pontuacao(200);
            cIU.Moedas();
            Destroy(gameObject);
        }
    }
}
