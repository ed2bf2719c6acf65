/*
 * A pickup that removes itself after 15 seconds. When the player touches it, it raises the shared
 * move speed by 5 to 10 percent. If that raise would take the speed past 4.8, it grants 12 to 24
 * experience instead.
 */
using UnityEngine;

public class SpeedUp : MonoBehaviour
{
    private float addSpd;
    private GameObject plyGO;
    private HPControl plyHPCtrl;

    public GameObject numTextCanva;
    void Start()
    {
        Destroy(this.gameObject, 15f);
        this.plyGO = GameObject.Find("Greenhead");
        this.plyHPCtrl = this.plyGO.GetComponent<HPControl>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // Destroy takes effect at the end of the frame, so the rest of this method still runs.
            Destroy(this.gameObject);

            addSpd = Random.Range(5, 11) / 100f;

            float newSpd = MoveControl.moveSpeed * (this.addSpd + 1);
            // For example, speed 4.5 with a 7% roll gives 4.815, which is over the cap. Experience
            // is given instead, and the speed stays at 4.5.
            if(newSpd <= 4.8f)
            {
                MoveControl.moveSpeed = newSpd;

                GameObject numText = Instantiate(this.numTextCanva, other.transform.position, Quaternion.identity);
                NumTextShow numTextCtrl = numText.GetComponent<NumTextShow>();
                numTextCtrl.ShowUINumText("移动速度+" + (addSpd * 100).ToString() + "%", "00ff00");
            } else
            {
                int plyExp = Random.Range(12, 25);
                int nowPlyExp = PlayerPrefs.GetInt("plyExp");
                PlayerPrefs.SetInt("plyExp", nowPlyExp + plyExp);
                GameObject numText = Instantiate(this.numTextCanva, other.transform.position, Quaternion.identity);
                NumTextShow numTextCtrl = numText.GetComponent<NumTextShow>();
                numTextCtrl.ShowUINumText("EXP+" + plyExp.ToString(), "ffcc00");
            }
        }
    }
}
