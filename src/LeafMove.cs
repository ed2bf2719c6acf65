using UnityEngine;

public class LeafMove : MonoBehaviour
{
    public static float moveSpeed = 3.8f;
    private Vector2 plyPos;
    private GameObject ply;
    private bool canMove = true;

    // Start is called before the first frame update
    void Start()
    {
        ply = GameObject.Find("Greenhead");
        GetPlyPos();
    }

    // Update is called once per frame
    void Update()
    {
        // The first target is picked at Start, then a new one every 3 to 4 seconds, and only while
        // moving.
        if (!IsInvoking("GetPlyPos") && canMove)
        { 
            Invoke("GetPlyPos", 3 + Random.value);
        }
            
        if (canMove)
        {
            transform.position = Vector2.MoveTowards(transform.position, plyPos, moveSpeed * Time.deltaTime);
        }

        //position the enemy finding
        if (Vector3.Distance(ply.transform.position, transform.position) < 1.6f)
        {
            canMove = false;
        }
        else
        {
            canMove = GameMaster.enemyCanMove;
        }
    }

    private void GetPlyPos()
    {
        Vector2 plyNowPos = ply.transform.position;
        // Random.Range with ints excludes the upper bound, so the offset is -2 to 1 on each axis.
        plyPos = plyNowPos + new Vector2(Random.Range(-2, 2), Random.Range(-2, 2));
    }
}
