/*
 * Moves the object each frame from static direction flags set by the Move classes; every true flag
 * adds its own step, so several flags at once add up. Left moves set x scale to 1 and right moves
 * to -1 to mirror the sprite, while up and down keep the last facing.
 */
using UnityEngine;

public class MoveControl : MonoBehaviour
{
    public static float moveSpeed = 2.4f;

    // Update is called once per frame
    void Update()
    {
        if (MoveLeft.movedLeft)
        {
            transform.position += new Vector3(-moveSpeed * Time.deltaTime, 0, 0); 
            transform.localScale = new Vector3(1, 1, 0);
        }
        if (MoveRight.movedRight)
        {
            transform.position += new Vector3(moveSpeed * Time.deltaTime, 0, 0);
            transform.localScale = new Vector3(-1, 1, 0);
        }  
        if (MoveDown.movedDown)
        { 
            transform.position += new Vector3(0, -moveSpeed * Time.deltaTime, 0);
        }
        if (MoveUp.movedUp)
        {
            transform.position += new Vector3(0, moveSpeed * Time.deltaTime, 0);
        }
        if (MoveRightUp.movedRightUp)
        {
            // Diagonals halve both axes: at moveSpeed 2.4 and 60 fps a straight step is 0.04
            // units, a diagonal one 0.02 per axis, about 0.028 overall.
            transform.position += new Vector3(moveSpeed * Time.deltaTime, moveSpeed * Time.deltaTime, 0) / 2;
            transform.localScale = new Vector3(-1, 1, 0);
        }
        if (MoveRightDown.movedRightDown)
        {
            transform.position += new Vector3(moveSpeed * Time.deltaTime, -moveSpeed * Time.deltaTime, 0) / 2;
            transform.localScale = new Vector3(-1, 1, 0);
        }
        if (MoveLeftUp.movedLeftUp)
        {
            transform.position += new Vector3(-moveSpeed * Time.deltaTime, moveSpeed * Time.deltaTime, 0) / 2;
            transform.localScale = new Vector3(1, 1, 0);
        }
        if (MoveLeftDown.movedLeftDown)
        {
            transform.position += new Vector3(-moveSpeed * Time.deltaTime, -moveSpeed * Time.deltaTime, 0 ) / 2;
            transform.localScale = new Vector3(1, 1, 0);
        }
    }
}
