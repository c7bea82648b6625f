/*
 * Controls the small hero: walking, jumping, the crouch flag, powerup pickups and death. Each
 * pickup spawns the matching form from obj at this position and destroys both the pickup and this
 * object. Morto sets morto, which shuts off input and ground checks. It then drops the body
 * through the level, takes a life from the static ControladorIU.vida and reloads the Loading
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Mario : MonoBehaviour
{
    public Animator animacao;
    public float velocida;
    public float forcapulo;
    public float distMax;
    public float distMax2;
    public bool morto;
    public GameObject[] obj;

    public AnimationCurve curve;
    public AudioSource pulo;
    public Rigidbody2D rgb2D;

    public bool descer;
    public CameraSegue camera;

    // Start is called before the first frame update
    void Start()
    {
        animacao = transform.GetComponent<Animator>();
        camera = FindObjectOfType<CameraSegue>();
    }

    // Update is called once per frame
    void Update()
    {


        animacao.SetBool("Nochao", noChao());
        animacao.SetBool("Andar", false);

        // This is the world point of the screen's bottom-left corner. The left-walk check keeps
        // the hero more than 0.1 units right of the visible edge.
        Vector2 limit = Camera.main.ViewportToWorldPoint(new Vector2(0, 0));
        descer = false;

        RaycastHit2D ray = Physics2D.Raycast(transform.position, transform.right, distMax2);
        if (morto == false)
        {
            if (Input.GetKey(KeyCode.RightArrow))
            {
                transform.eulerAngles = new Vector2(0, 0);
                if (!ray)
                {
                    transform.Translate(Vector2.right * (velocida * Time.deltaTime));
                }
                animacao.SetBool("Andar", true);

            }
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                if (transform.position.x > limit.x + 0.1f)
                {
                    print(transform.position.x);
                    // Facing left is a 180 degree turn about Y, not a scale flip. Translate works
                    // in local space by default, so moving along Vector2.right goes left in world
                    // space, and the forward ray follows transform.right too.
                    transform.eulerAngles = new Vector2(0, 180);
                    if (!ray)
                    {
                        transform.Translate(Vector2.right * (velocida * Time.deltaTime));
                    }
                    animacao.SetBool("Andar", true);
                }
            }

            if (noChao())
            {

                if (Input.GetKey(KeyCode.DownArrow))
                {
                    descer = true;
                }

                if (Input.GetKeyDown(KeyCode.Space))
                {
                    pulo.Play();
                    Pular();
                }
            }
        }
    }



    public bool noChao()
    {
        RaycastHit2D ray = Physics2D.Raycast(transform.position, -transform.up, distMax);
        // While dying this always reports airborne, which blocks jumping and keeps the Nochao
        // animation flag false.
        if (ray && morto == false)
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

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // obj must hold at least three prefabs: index 0 for the red mushroom, 1 for the flower, 2
        // for the star.
        if (collision.collider.gameObject.tag.Equals("CogumeloVermelho"))
        {
            Instantiate(obj[0], transform.position, Quaternion.identity);
            Destroy(collision.collider.gameObject);
            Destroy(gameObject);
        }
        if (collision.collider.gameObject.tag.Equals("Flor"))
        {
            Instantiate(obj[1], transform.position, Quaternion.identity);
            Destroy(collision.collider.gameObject);
            Destroy(gameObject);
        }
        if (collision.collider.gameObject.tag.Equals("Estrela"))
        {
            Instantiate(obj[2], transform.position, Quaternion.identity);
            Destroy(collision.collider.gameObject);
            Destroy(gameObject);
        }
    }

    public void Morto()
    {
        camera.fundo.Stop();
        camera.die.Play();
        morto = true;
        animacao.SetBool("Morte", true);
        rgb2D.AddForce(transform.up * 100);
        // Making the capsule a trigger lets the body, pushed up by 100, fall through the ground.
        transform.GetComponent<CapsuleCollider2D>().isTrigger = true;
        Destroy(gameObject, 2f);
        // Esperar runs after 1.9 seconds, before the 2 second Destroy, because destroying the
        // object stops its coroutines and the life would never be taken.
        StartCoroutine("Esperar");
    }
    IEnumerator Esperar()
    {
        yield return new WaitForSeconds(1.9f);
        ControladorIU.vida -= 1;
        SceneManager.LoadScene("Loading");
    }

}
