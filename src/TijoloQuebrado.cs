/*
 * Pushes a debris piece by vec on start, then destroys it after two seconds.
 */
using UnityEngine;

public class TijoloQuebrado : MonoBehaviour {

    Rigidbody2D rgb2D;

    public Vector2 vec;

	void Start () {

        rgb2D = transform.GetComponent<Rigidbody2D>();
        rgb2D.AddRelativeForce(vec);
        Destroy(gameObject,2f);
	}
}
