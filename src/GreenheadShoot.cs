/*
 * Fires the player's ordinary bullets and the explode ball. Each is gated by a pending Invoke that
 * acts as a cooldown timer, and neither fires unless GameMaster.enemyCanMove is true. The bullet
 * cooldown is 0.25 seconds. The explode-ball button is disabled for 20 seconds and re-enabled when
 * its timer callback runs. GetClosestEnemy finds the nearest Enemy-tagged object by distance.
 */
using UnityEngine;
using UnityEngine.UI;

public class GreenheadShoot : MonoBehaviour
{
    public GameObject createBullet;
    public GameObject blueExplodeBall;
    public Button explodeBallButton;
    public float shootSpeed;

    /// <summary>
    /// Static, so every shooter shares this attack value.
    /// </summary>
    public static float bulletAttack = 40.0f;

    public void OnShoot()
    {
        if (!this.IsInvoking("OnReloading") && GameMaster.enemyCanMove)
        {
            GameObject newBullet = Instantiate(this.createBullet, this.transform.position, Quaternion.identity);
            BulletControl newBulletCtrl = newBullet.GetComponent<BulletControl>();
            newBulletCtrl.ShootBullet(this.shootSpeed, GreenheadShoot.bulletAttack, "Enemy", "Player");

            // OnReloading does nothing. Only its pending state matters: IsInvoking blocks further
            // shots until it fires.
            this.Invoke("OnReloading", 0.25f);
        } else
        {
            return;
        }
    }

    private void OnReloading()
    {
    }

    private void OnReloadingExplodeBall()
    {
        this.explodeBallButton.interactable = true;
    }

    public void OnShootExplodeBall()
    {
        if (!this.IsInvoking("OnReloadingExplodeBall") && GameMaster.enemyCanMove)
        {
            GameObject newBall = Instantiate(this.blueExplodeBall, this.transform.position, Quaternion.identity);
            ExplodeBall newBallCtrl = newBall.GetComponent<ExplodeBall>();
            // A scale of 4 is the ball's starting size; it shrinks with each bullet the ball
            // absorbs.
            newBallCtrl.ShootBall(new Vector3(4f, 4f, 4f));

            this.explodeBallButton.interactable = false;
            this.Invoke("OnReloadingExplodeBall", 20.0f);
        } else
        {
            return;
        }
    }

    public GameObject GetClosestEnemy()
    {
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Enemy");
        // The nearest enemy within 10000 units is picked, else the first; with none found there is
        // no enemy to return.
        float distance = 10000.0f;
        float tempDistance = 0.0f;
        int closestEnemyIndex = 0;
        for(int i = 0; i < gos.Length; i++)
        {
            tempDistance = Vector3.Distance(this.transform.position, gos[i].transform.position);
            // Strict less-than keeps the earlier index when two enemies are equally close.
            if (tempDistance < distance)
            {
                distance = tempDistance;
                closestEnemyIndex = i;
            }
        }
        return gos.Length == 0 ? null : gos[closestEnemyIndex];
    }
}
