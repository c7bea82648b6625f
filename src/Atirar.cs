using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Atirar : MonoBehaviour
{
    public GameObject fireBall;
    public Vector2 velocity;
    public float cooldown;
    public bool podeAtirar = true;
    public Vector2 offset = new Vector2(0.4f, 0.1f);
    // Start is called before the first frame update
    void Start()
    {
    }

	/// <summary>
	/// This method does not check podeAtirar itself, so callers must test it before calling.
	/// </summary>
	public void AtirarBola ()
    {
        // Impede a execução do método "AtirarBola" por um determinado período de tempo.
        // Verificar o tempo que temos entre os tiros (Cooldown).
        StartCoroutine("PodeAtirar"); 

		// Dispara o objeto / prefab / bola de fogo.
		// Determina a posição, rotação e direção do objeto disparado.
		GameObject newFire = Instantiate(fireBall, (Vector2)transform.position + offset * transform.localScale.x, Quaternion.identity);

        // Dar velocidade de movimento para o objeto disparado.        
        newFire.GetComponent<Rigidbody2D>().velocity = new Vector2(velocity.x * transform.localScale.x, velocity.y);
    }

    IEnumerator PodeAtirar()
    {
        podeAtirar = false;             // Não posso mais atirar, o que irá bloquear temporariamente a execução do método "AtirarBola".
        yield return new WaitForSeconds(cooldown);    // Mandar executar outras coisas, tem um certo valor de tempo cooldown.
        podeAtirar = true;              // Posso atirar novamente.
    }
}
