/*
 * Places a marker image just under one chosen actor's bottom edge and keeps it there each frame.
 * The actor and the marker object are held in static fields, so only one marker is tracked at a
 * time. Other scripts read markerActor as the current target, and HPControl clears both fields
 * when that actor dies.
 */
using UnityEngine;
using UnityEngine.UI;

public class MarkerShow : MonoBehaviour
{
    public Image showMarker;

    public static GameObject markerActor; //可以对谁进行显示
    public static GameObject markerSelf; //对外显示，便于销毁，因为自己没法把自己销毁


    private void Update()
    {
        if (markerActor == null)
        {
            return;
        }
        float newYPos = markerActor.GetComponent<Renderer>().bounds.size.y * -0.5f + markerActor.transform.position.y;
        Vector3 actorPos = markerActor.transform.position;
        this.transform.position = new Vector3(actorPos.x, newYPos - 0.1f, actorPos.z);

    }

    public void ShowMarker(GameObject _showactor)
    {
        markerActor = _showactor;
        markerSelf = this.gameObject;

        // Positions the marker at once, so it doesn't sit at its spawn point for a frame.
        float newYPos = markerActor.GetComponent<Renderer>().bounds.size.y * -0.5f + markerActor.transform.position.y;
        Vector3 actorPos = markerActor.transform.position;
        this.transform.position = new Vector3(actorPos.x, newYPos - 0.1f, actorPos.z);
    }
}
