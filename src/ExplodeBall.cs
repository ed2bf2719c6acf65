/*
 * Drives a slow ball that absorbs player bullets and then bursts, splitting its gathered attack
 * among nearby enemies. Start aims the ball, sets its velocity and schedules NotDestroyed as an
 * 8-second fuse. OnTriggerEnter2D acts on contacts only while that fuse is still pending. The ball
 * bursts in one of three ways: after absorbing maxTakenBullet bullets, on touching a wall, or when
 * the fuse runs out. Each burst runs the same range search and even split, then destroys the ball.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExplodeBall : MonoBehaviour
{
    /// <summary>
    /// Shared by every ball. The burst check tests for equality, and the count rises by one per
    /// bullet, so it meets this value exactly once.
    /// </summary>
    public static int maxTakenBullet = 150; //界面最大吃下子弹数
    public static float atkDist = 8f;   //攻击距离

    private float localAttack;
    private int localTakenBullet;   //此次发射已吃下子弹数
    private Vector3 localStartScale;

    private Rigidbody2D rig;

    void Start()
    {
        if (MarkerShow.markerActor != null)
        {
            // The right axis points from the marked target toward the ball, and the negative
            // velocity below then sends the ball toward the target. With no marked target, the
            // prefab's own facing is kept.
            Vector2 direction = this.transform.position - MarkerShow.markerActor.transform.position;
            direction = direction.normalized;
            this.transform.right = direction;
        }

        this.localTakenBullet = 0;  //重置
        this.localAttack = 50f; //重置

        this.Invoke("NotDestroyed", 8f);    //8秒内没被吃现有子弹，就引爆
        this.rig = this.GetComponent<Rigidbody2D>();
        // Set only once here; the Rigidbody2D keeps the ball moving from then on.
        this.rig.velocity = this.transform.right * -1.4f;
    }

    /// <summary>
    /// Called right after Instantiate, before Start runs. GreenheadShoot passes a scale of 4.
    /// </summary>
    public void ShootBall(Vector3 _scale)
    {
        this.transform.localScale = _scale;
        this.localStartScale = _scale;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (this.IsInvoking("NotDestroyed"))
        {
            if(other.tag == "Bullets")
            {
                this.localTakenBullet += 1;
                this.localAttack += other.GetComponent<BulletControl>().GetBulletAttack();
                Destroy(other.gameObject);
                // Each bullet shrinks the ball by 0.02 on X and Y. From a starting scale of 4, 150
                // bullets bring it down to 1 at the moment it bursts.
                this.transform.localScale -= new Vector3(0.02f, 0.02f, 0f);

                if(this.localTakenBullet == ExplodeBall.maxTakenBullet)
                {
                    GameObject[] gos = GameObject.FindGameObjectsWithTag("Enemy");
                    List<GameObject> dmgedList = new List<GameObject>();
                    for (int i = 0; i < gos.Length; i++)
                    {
                        if (Vector3.Distance(gos[i].transform.position, this.transform.position) <= ExplodeBall.atkDist)
                        {
                            dmgedList.Add(gos[i]);
                        }
                    }
                    for (int i = 0; i < dmgedList.Count; i++)
                    {
                        // Each enemy's share is truncated to an int. For example, 6050 attack over
                        // 3 enemies gives each (int)2016.67 = 2016. With no enemy in range the
                        // loop doesn't run, so there is no division by zero.
                        int atkNum = (int)(this.localAttack / dmgedList.Count);
                        // Each Enemy-tagged object in range is expected to carry an HPControl.
                        dmgedList[i].GetComponent<HPControl>().OnBeingAttacked(atkNum);
                    }
                    Destroy(this.gameObject);
                }
            }
            // A wall contact bursts the ball at once, whatever it has absorbed so far.
            if(other.tag == "Walls")
            {
                GameObject[] gos = GameObject.FindGameObjectsWithTag("Enemy");
                List<GameObject> dmgedList = new List<GameObject>();
                for (int i = 0; i < gos.Length; i++)
                {
                    if (Vector3.Distance(gos[i].transform.position, this.transform.position) <= ExplodeBall.atkDist)
                    {
                        dmgedList.Add(gos[i]);
                    }
                }
                for (int i = 0; i < dmgedList.Count; i++)
                {
                    int atkNum = (int)(this.localAttack / dmgedList.Count);
                    dmgedList[i].GetComponent<HPControl>().OnBeingAttacked(atkNum);
                }
                Destroy(this.gameObject);
            }
        }
    }

    /// <summary>
    /// This is the fuse callback. It bursts with whatever attack has been gathered, which is at
    /// least the base 50 set in Start.
    /// </summary>
    private void NotDestroyed()
    {
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Enemy");
        List<GameObject> dmgedList = new List<GameObject>();
        for (int i = 0; i < gos.Length; i++)
        {
            if (Vector3.Distance(gos[i].transform.position, this.transform.position) <= ExplodeBall.atkDist)
            {
                dmgedList.Add(gos[i]);
            }
        }
        for (int i = 0; i < dmgedList.Count; i++)
        {
            int atkNum = (int)(this.localAttack / dmgedList.Count);
            dmgedList[i].GetComponent<HPControl>().OnBeingAttacked(atkNum);
        }
        Destroy(this.gameObject);
    }
}
