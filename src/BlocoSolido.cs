/*
 * On start, spawns one prefab from item at the block's own position, chosen by escolha: the values
 * 1 to 4 pick item[0] to item[3].
 */
using UnityEngine;

public class BlocoSolido : MonoBehaviour
{
    public GameObject[] item;
    public int escolha;
    void Start()
    {
        // Any other escolha, such as the default 0, spawns nothing, so the block stays empty.
        switch (escolha)
        {
            case 1:
                Instantiate(item[0], transform.position, Quaternion.identity);
                break;
            case 2:
                Instantiate(item[1], transform.position, Quaternion.identity);
                break;
            case 3:
                Instantiate(item[2], transform.position, Quaternion.identity);
                break;
            case 4:
                Instantiate(item[3], transform.position, Quaternion.identity);
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
