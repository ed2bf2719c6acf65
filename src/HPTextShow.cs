/*
 * Shows a target's current and maximum HP as coloured text, kept just above the target's top edge.
 * ShowHPText must be called right after Instantiate, because Start reads the target it stores.
 * Once the target's hp reaches zero, the text turns red, stops updating and following, and removes
 * itself three seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class HPTextShow : MonoBehaviour
{
    public Text showHPText;

    private GameObject localGameobj;
    private HPControl localGObjHPC;
    private string localColor;
    /// <summary>
    /// Captured only once in ShowHPText, so later changes to the target's maxHP are not shown.
    /// </summary>
    private float localMaxhp;

    private void Start()
    {
        this.localGObjHPC = this.localGameobj.GetComponent<HPControl>();
    }

    private void Update()
    {
        if(!this.IsInvoking("OnDestroying"))
        {
            if (this.localGObjHPC.hp > 0)
            {
                this.showHPText.text = "<color=#" + this.localColor + ">" + localGObjHPC.hp.ToString() + "/" + this.localMaxhp.ToString() + "</color>";
            } else
            {
                this.showHPText.text = "<color=#ff0000>0/" + this.localMaxhp.ToString() + "</color>";
                // While this Invoke is pending, Update skips all of its work until the text is
                // destroyed.
                this.Invoke("OnDestroying", 3);
            }
            
            
            // Y of the target's top edge: half the rendered height above its centre. The text sits
            // 0.1 above it.
            float newYPos = this.localGameobj.GetComponent<Renderer>().bounds.size.y * 0.5f + this.localGameobj.transform.position.y;
            Vector3 actorPos = this.localGameobj.transform.position;
            this.transform.position = new Vector3(actorPos.x, newYPos + 0.1f, actorPos.z);
        }
    }

    private void OnDestroying()
    {
        Destroy(this.gameObject);
    }

    public void ShowHPText(GameObject _gameobj, string _color)
    {
        HPControl gameobjHPC = _gameobj.GetComponent<HPControl>();
        this.showHPText.text = "<color=#" + _color + ">" + gameobjHPC.hp.ToString() + "/" + gameobjHPC.maxHP.ToString() + "</color>";
        this.localGameobj = _gameobj;
        this.localColor = _color;
        this.localMaxhp = gameobjHPC.maxHP;
    }
}
