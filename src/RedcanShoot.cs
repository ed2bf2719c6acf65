using UnityEngine;

public class RedcanShoot : MonoBehaviour
{
    public float shootSpeed;
    public static float bulletAttack;
    public GameObject createBullet;

    // Start is called before the first frame update
    void Start()
    {
        // This is a static value shared by all Redcans. Each new Redcan resets it to 16, which
        // undoes the per-round growth from GameMaster.
        bulletAttack = 16;
    }

    // Update is called once per frame
    void Update()
    {
        // Every 1.9 to 2.9 seconds the enemy fires a burst of two shots, 0.5 seconds apart.
        if(!IsInvoking("LoopShoot") && GameMaster.enemyCanMove)
            Invoke("LoopShoot", 1.9f + Random.value);
    }

    private void LoopShoot()
    {
        for (int i = 0; i < 2; i++)
        {
            Invoke("OnceShoot", i * 0.5f);
        }
    }

    private void OnceShoot()
    {
        GameObject bullet = Instantiate(createBullet, transform.position, Quaternion.identity);
        bullet.GetComponent<BulletControl>().ShootBullet(shootSpeed, bulletAttack, "Player", "Enemy");
    }
}
