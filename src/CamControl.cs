/*
 * Camera follows the Greenhead object, easing toward it each frame with a Lerp factor of deltaTime
 * × smooth and keeping z at -10; at 60 fps with smooth 6 it closes about a tenth of the gap per
 * frame.
 */
using UnityEngine;

public class CamControl : MonoBehaviour
{
    private GameObject ply;
    private Vector3 plyPos;
    private Vector3 trgPos;
    private Vector3 finPos;
    public float smooth;

    void Start()
    {
        ply = GameObject.Find("Greenhead");
        transform.position = ply.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        plyPos = ply.transform.position;
        trgPos = new Vector3(plyPos.x, plyPos.y, -10);
        finPos = Vector3.Lerp(transform.position, trgPos, Time.deltaTime * smooth);
        transform.position = new Vector3(finPos.x, finPos.y, -10);
    }
}
