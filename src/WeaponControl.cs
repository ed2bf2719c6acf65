/*
 * Keeps the weapon on the player each frame and turns it along the line between the marked target
 * and the player. With no target, it resets the weapon's scale and facing.
 */
using UnityEngine;

public class WeaponControl : MonoBehaviour
{
    private GameObject ply;

    private void Start()
    {
        this.ply = GameObject.Find("Greenhead");
    }

    private void Update()
    {
        this.transform.position = this.ply.transform.position;
        
        if(MarkerShow.markerActor != null)
        {

            // The right axis points from the target toward the weapon.
            Vector2 direction = this.transform.position - MarkerShow.markerActor.transform.position;
            direction = direction.normalized;
            this.transform.right = direction;
            // A negative Y scale mirrors the sprite vertically when the direction's X is zero or
            // negative.
            if (direction.x > 0)
            {
                this.transform.localScale = new Vector3(1f, 1f, 0f);
            }
            else
            {
                this.transform.localScale = new Vector3(1f, -1f, 0f);
            }
        } else
        {
            this.transform.localScale = new Vector3(1f, 1f, 0f);
            this.transform.right = Vector2.zero;
        }
    }
}
