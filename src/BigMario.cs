/*
 * Drives the large hero each frame. Arrow keys face and walk it unless a ray ahead hits something,
 * Down crouches by shrinking the capsule, Space jumps with a force, and D fires through the
 * scene's Atirar component when the fire ability is on. Pickups and Morto replace this object with
 * a prefab of another form and destroy it, so the new object must read any state it needs for
 * itself.
 */
using UnityEngine;

public class BigMario : MonoBehaviour
{
    public Animator animacao;
    public float velocida;
    public float tempoEs;
    public float forcapulo;
    public float distMax;
    public float distMax2;
    public CapsuleCollider2D colisor;
    public Rigidbody2D rgb2D;
    public CameraSegue camera;
    private Atirar atirar;
    int count;

    public GameObject mario;
    public GameObject bigMarioF;
    public GameObject bigMarioImuneObj;
    public bool marioF;
    public AudioSource pulo;
    private RaycastHit2D rayFrente;
    public bool descer;
    
    // Start is called before the first frame update
    void Start()
    {
        camera = FindObjectOfType<CameraSegue>();
        animacao = transform.GetComponent<Animator>();
        atirar = FindObjectOfType<Atirar>();
        // Unity names an instantiated copy after its prefab plus "(Clone)", so the fire ability
        // turns on whenever any copy of the BigMarioF prefab exists in the scene, and that copy
        // may be this object.
        if (GameObject.Find("BigMarioF(Clone)"))
        {
            marioF = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        animacao.SetBool("Nochao", noChao());

        // Both flags are cleared here and set again below only while their key is held, so
        // releasing a key stops the animation on the next frame.
        animacao.SetBool("Andar", false);
        animacao.SetBool("Abaixar", false);

        descer = false;
        // Multiplying by localScale.x makes the ray point left while the sprite is flipped to -1,
        // so the blocking check looks the way the hero faced when this cast ran.
        rayFrente = Physics2D.Raycast(transform.position, transform.right * transform.localScale.x, distMax2);

        if (marioF)
        {
            animacao.SetBool("Atirar", false);
        }

        // Firing needs the fire form, a fresh press of D on this frame, and the Atirar flag that
        // its coroutine clears for cooldown seconds after each shot.
        if (marioF && Input.GetKeyDown(KeyCode.D) && atirar.podeAtirar == true)
        {
            atirar.AtirarBola();
            animacao.SetBool("Atirar", true);
        }

        if (Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.DownArrow))
        {
            transform.localScale = new Vector2(-1, 1);
            if (!rayFrente)
            {
                transform.Translate(Vector2.left * (velocida * Time.deltaTime));
            }
            animacao.SetBool("Andar", true);
            animacao.SetBool("Abaixar", false);
        }

        if (Input.GetKey(KeyCode.RightArrow) && !Input.GetKey(KeyCode.DownArrow))
        {
            transform.localScale = new Vector2(1, 1);
            if (!rayFrente)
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
                // This is the crouch height. The else branch restores standing height only when
                // the capsule is exactly at this value.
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

    public void Morto()
    {
        Instantiate(mario, transform.position, Quaternion.identity);
        marioF = false;
        Destroy(gameObject);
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
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.gameObject.tag.Equals("Flor"))
        {
            Instantiate(bigMarioF, transform.position, Quaternion.identity);
            Destroy(collision.collider.gameObject);
            Destroy(gameObject);
        }
        if (collision.collider.gameObject.tag.Equals("Estrela"))
        {
            Instantiate(bigMarioImuneObj, transform.position, Quaternion.identity);
            Destroy(collision.collider.gameObject);
            Destroy(gameObject);
        }
    }

}
