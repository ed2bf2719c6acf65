/*
 * Floating text that shows a coloured message, rises for a fixed number of frames and destroys
 * itself after lifeTimer seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumTextShow : MonoBehaviour
{
    public Text showNumText;

    public float lifeTimer;
    public float riseSpeed;
    public float riseDistance;

    private Vector2 oldPos;
    private int runCounter;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(this.gameObject, this.lifeTimer);
    }

    // Update is called once per frame
    void Update()
    {
        // Counts frames, not time. With riseDistance 10, the text moves up by riseSpeed on 11
        // frames, as the counter goes from 0 through 10.
        if(this.runCounter <= this.riseDistance)
        {
            this.runCounter += 1;
            oldPos = this.transform.position;
            this.transform.position = oldPos + new Vector2(0, this.riseSpeed);
        }
    }

    public void ShowUINumText(string _amount, string _color)
    {
        this.showNumText.text = "<color=#" + _color + ">" + _amount + "</color>";
        this.runCounter = 0;
    }
}
