using UnityEngine;

public class LeafShoot : MonoBehaviour
{
    public GameObject createAttack;
    public static float attackAmount;

    private float plyDist;
    private GameObject plyGO;

    // Start is called before the first frame update
    void Start()
    {
        plyGO = GameObject.Find("Greenhead");
        // This is a static value, so every Leaf shares one attack that GameMaster raises each
        // round. Each new Leaf resets it to 20.
        attackAmount = 20;
    }

    // Update is called once per frame
    void Update()
    {
        plyDist = Vector3.Distance(transform.position, plyGO.transform.position);
        // One attack is queued at a time, and it lands 2 seconds later.
        if (plyDist < 1.6f && !IsInvoking("OnAttacking") && GameMaster.enemyCanMove)
        {
            Invoke("OnAttacking", 2f);
        }
    }

    private void OnAttacking()
    {
        // The hit is spawned on the player's current position with zero speed, so it works as a
        // melee hit.
        GameObject bul = Instantiate(createAttack, plyGO.transform.position, Quaternion.identity);
        bul.GetComponent<BulletControl>().ShootBullet(0f, attackAmount, "Player", "Enemy");
    }
}
