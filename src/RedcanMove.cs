using UnityEngine;

public class RedcanMove : MonoBehaviour
{
    public float maxDistance;
    public static float moveSpeed;
    private GameObject ply;
    private Rigidbody2D plyRD;
    private Vector2 plyPos; //重定义位置
    private bool canMove;//是否可以移动

    //是否要停止，就靠maxdistance 和 bool 决定

    private void Awake()
    {
        // This is a static value, so every Redcan resets the shared speed when it wakes.
        moveSpeed = 1.2f;
    }

    // Start is called before the first frame update
    void Start()
    {
        ply = GameObject.Find("Greenhead");
        plyRD = ply.GetComponent<Rigidbody2D>();
        plyPos = plyRD.position;
        canMove = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (canMove)
        {
            transform.position = Vector2.MoveTowards(transform.position, plyPos, moveSpeed * Time.deltaTime);
        }

        if (!IsInvoking("setTargPos") && canMove)
        {
            // The target is refreshed every 2.8 to 3.8 seconds. The first target is the player's
            // position at spawn.
            Invoke("setTargPos", 2.8f + Random.value);
        }


        //position the enemy finding
        if ( Vector3.Distance(plyRD.position, transform.position) <= maxDistance)
        {
            canMove = false;
        }
        else
        {
            canMove = GameMaster.enemyCanMove;
        }
    }

    private void setTargPos()
    {
        // The offset is an integer from -4 to 3 on each axis.
        plyPos = plyRD.position + new Vector2(Random.Range(-4, 4), Random.Range(-4, 4));
    }
}
