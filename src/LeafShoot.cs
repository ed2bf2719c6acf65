using UnityEngine;

public class LeafShoot : MonoBehaviour
{
    public GameObject createAttack;
    // This is a static value, so every Leaf shares one attack that GameMaster sets at the start
    // of a run and raises each round.
    public static float attackAmount;

    private float plyDist;
    private GameObject plyGO;

    // Start is called before the first frame update
    void Start()
    {
        plyGO = GameObject.Find("Greenhead");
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
