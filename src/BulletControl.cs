/*
 * Moves a projectile toward its target and applies its attack on hit. The shooter calls
 * ShootBullet right after Instantiate, before Start runs, so Start can use the stored tag and
 * speed to aim: Player shots aim at the marked actor, other shots at the player. On trigger,
 * hitting the target damages it through HPControl, hitting the shooter's own tag is ignored, and
 * anything else stops the bullet.
 */
using UnityEngine;

public class BulletControl : MonoBehaviour
{
    public float destroyTimer;
    private float localSpeed;
    private float localAttack;
    private string localTargetTag;
    private string localShooterTag;
    private Rigidbody2D rig;

    private void Start()
    {
        Destroy(gameObject, 15);
        if (localShooterTag == "Player")
        {
            if (MarkerShow.markerActor != null)
            {
                Vector2 tempDirection = transform.position - MarkerShow.markerActor.transform.position;
                tempDirection = tempDirection.normalized;
                transform.right = tempDirection;
            }
        }
        else
        {
            Vector2 tempDirection = transform.position - GameMaster.playerGameobj.transform.position;
            tempDirection = tempDirection.normalized;
            transform.right = tempDirection;
        }
        rig = GetComponent<Rigidbody2D>();
        // transform.right points from the target to the bullet, so the negated speed sends it
        // toward the target.
        rig.velocity = transform.right * -localSpeed;
    }

    public void ShootBullet(float _speed ,float _attack, string _targetTag, string _shooterTag)
    {
        localSpeed = _speed;
        localAttack = _attack;
        localTargetTag = _targetTag;
        localShooterTag = _shooterTag;
    }

    public float GetBulletAttack()
    {
        return localAttack;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag != localTargetTag && other.tag != localShooterTag)
        {
            if (other.tag == "Boxes" && localShooterTag != "Player")
            {
                other.GetComponent<HPControl>().OnBeingAttacked(localAttack);
            }
            // Boxes take damage only from non-Player bullets.
            Destroy(gameObject, destroyTimer);
        }

        else if (other.tag == localTargetTag)
        {
            other.GetComponent<HPControl>().OnBeingAttacked(localAttack);
            Destroy(gameObject, destroyTimer);
        }
    }
}
