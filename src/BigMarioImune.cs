/*
 * Runs the large hero's temporary invincible form, with the same walking, crouching, jumping and
 * firing as the large hero. A ten-second timer swaps the background music for the star track. When
 * it ends, it restores the music and replaces this object with the fire or plain large prefab.
 * Which one depends on marioF, copied at Start from a BigMario found in the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BigMarioImune : MonoBehaviour
{
    public Animator animacao;
    public float velocida;
    public float tempoEs;
    public float forcapulo;
    public float distMax;
    public float distMax2;
    public CapsuleCollider2D colisor;
    public Rigidbody2D rgb2D;
    private Atirar atirar;
    bool escoregarD;
    bool escoregarE;

    public GameObject bigMarioOb;
    public GameObject bigMarioF;
    public bool marioF;
    public AudioSource pulo;
    private RaycastHit2D rayE;
    private RaycastHit2D rayD;
    private BigMario big_Mario;
    public bool descer;
    private CameraSegue camera;

    // Start is called before the first frame update
    void Start()
    {
        camera = FindObjectOfType<CameraSegue>();
        animacao = transform.GetComponent<Animator>();
        atirar = FindObjectOfType<Atirar>();
        big_Mario = FindObjectOfType<BigMario>();
        marioF = big_Mario.marioF;
        StartCoroutine("TempoImune");
        camera.fundo.Stop();
        camera.star.Play();
    }

    // Update is called once per frame
    void Update()
    {
        descer = false;

        animacao.SetBool("Nochao", noChao());

        animacao.SetBool("Andar", false);
        animacao.SetBool("Abaixar", false);
        // The firing flag is cleared every frame, so it is true only on a frame when a shot goes
        // out.
        animacao.SetBool("Atirar", false);
        // Flipping localScale does not change transform.right, so one ray is cast on each side and
        // each walk direction checks its own ray.
        rayD = Physics2D.Raycast(transform.position, transform.right, distMax2);
        rayE = Physics2D.Raycast(transform.position, -transform.right, distMax2);
        if (marioF && Input.GetKeyDown(KeyCode.D) && atirar.podeAtirar == true)
        {
            atirar.AtirarBola();
            animacao.SetBool("Atirar", true);
        }


        // Unlike the plain large form, walking here is not blocked while Down is held.
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            transform.localScale = new Vector2(-1, 1);
            if (!rayE)
            {
                transform.Translate(Vector2.left * (velocida * Time.deltaTime));
            }
            animacao.SetBool("Andar", true);
            animacao.SetBool("Abaixar", false);
        }

        if (Input.GetKey(KeyCode.RightArrow))
        {
            transform.localScale = new Vector2(1, 1);
            if (!rayD)
            {
                transform.Translate(Vector2.right * (velocida * Time.deltaTime));
            }
            animacao.SetBool("Andar", true);
            animacao.SetBool("Abaixar", false);
        }

        if (noChao())
        {
            if (Input.GetKey(KeyCode.DownArrow))
            {
                descer = true;
                animacao.SetBool("Abaixar", true);
                // This is the crouch height. The else branch goes back to standing height only
                // when the capsule is exactly at this value.
                colisor.size = new Vector2(0.16f, 0.2009754f);
            }
            else if (colisor.size.y == 0.2009754f)
            {
                colisor.size = new Vector2(0.16f, 0.3104668f);
            }

            if (Input.GetKeyDown(KeyCode.Space))
            {
                pulo.Play();
                Pular();
            }
        }
    }

    public bool noChao()
    {
        RaycastHit2D ray = Physics2D.Raycast(transform.position, -transform.up, distMax);
        if (ray)
        {
            Debug.DrawLine(transform.position, ray.transform.position, Color.red);
            return true;
        }
        return false;
    }
    public void Pular()
    {
        animacao.SetBool("Nochao", noChao());
        rgb2D.AddForce(transform.up * forcapulo);
    }
    IEnumerator TempoImune()
    {
        // After ten seconds both branches restore the same music, and only the spawned prefab
        // differs.
        yield return new WaitForSeconds(10);
        if (marioF)
        {
            camera.fundo.Play();
            camera.star.Stop();
            Instantiate(bigMarioF, transform.position, Quaternion.identity);
        }
        else
        {
            camera.fundo.Play();
            camera.star.Stop();
            Instantiate(bigMarioOb, transform.position, Quaternion.identity);
        }
        Destroy(gameObject);
    }
}
