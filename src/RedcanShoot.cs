using UnityEngine;

public class RedcanShoot : MonoBehaviour
{
    public float shootSpeed;
    // This is a static value shared by all Redcans. GameMaster sets it at the start of a run and
    // raises it each round.
    public static float bulletAttack;
    public GameObject createBullet;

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
