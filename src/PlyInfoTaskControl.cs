/*
 * Refreshes the player's HP bar, experience bar and wave counter on every frame. It reads the
 * player's HPControl, PlayerPrefs and the static values on ExpController and GameMaster.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlyInfoTaskControl : MonoBehaviour
{
    public Image hpBarFiller;
    public Image expBarFiller;
    public Text hpBarText;
    public Text expBarText;
    public Text roundText;

    private GameObject gameSysGO;
    private GameObject plyGO;
    private HPControl plyHPCtrl;
    private int plyEXP;
    private int plyLV;
    private void Start()
    {
        this.plyGO = GameObject.Find("Greenhead");
        this.gameSysGO = GameObject.Find("GameSystem-Main");
        this.plyHPCtrl = this.plyGO.GetComponent<HPControl>();
    }

    private void Update()
    {
        this.plyEXP = PlayerPrefs.GetInt("plyExp");
        this.plyLV = PlayerPrefs.GetInt("plyLv");

        this.hpBarFiller.fillAmount = this.plyHPCtrl.hp / this.plyHPCtrl.maxHP;

        // lvUpValues holds cumulative thresholds, so the bar shows progress within the current
        // level. With thresholds 100 and 250, level 2 and 175 exp, the fill is (175-100)/(250-100)
        // = 0.5. The saved level must be at least 1 and within the table.
        if(this.plyLV != 1)
        {
            this.expBarFiller.fillAmount =  (float)(this.plyEXP - ExpController.lvUpValues[this.plyLV - 2]) / (ExpController.lvUpValues[this.plyLV - 1] - ExpController.lvUpValues[this.plyLV - 2]);
        } else
        {
            this.expBarFiller.fillAmount = (float)this.plyEXP / ExpController.lvUpValues[this.plyLV - 1];
        }


        this.hpBarText.text = this.plyHPCtrl.hp.ToString() + "/" + this.plyHPCtrl.maxHP.ToString();
        this.expBarText.text = "Lv." + this.plyLV.ToString() + " " + this.plyEXP.ToString() + "/" + ExpController.lvUpValues[this.plyLV - 1].ToString();
        // roundsNum counts from zero, so one is added for display.
        this.roundText.text = "第 " + (GameMaster.roundsNum + 1).ToString() + " 波攻击";
    }
}
