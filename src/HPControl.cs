/*
 * Tracks hit points for the player, enemies and boxes, and reacts when they run out. Start adds an
 * overhead HP text for non-players, scales the player's max HP by the saved level, and plays a
 * spawn effect for enemies. Damage, healing and max-HP gains arrive through the public methods,
 * and each shows a floating number. Update checks for death on every frame and schedules
 * regeneration through OnHealing. When an enemy dies, it updates the GameMaster counters, may drop
 * an item and awards experience stored in PlayerPrefs.
 */
using UnityEngine;

public class HPControl : MonoBehaviour
{
    public GameObject numTextCanva; //伤害数值预制点
    public GameObject hpTextCanva;  //血量文字预制点
    public GameObject enemySpawnFX; //敌人出生动画

    private GameObject gameSysObj;
    private GameObject[] dropObjsGO;

    public bool isAttackable;
    public float hp;
    public float maxHP;
    public float healSpeed; //回血速度（秒）
    public float healAmount;    //回血血量

    private void Start()
    {
        if (this.gameObject.tag != "Player")
        {
            GameObject hpText = Instantiate(this.hpTextCanva, this.transform.position, Quaternion.identity);
            HPTextShow hpTextCtrl = hpText.GetComponent<HPTextShow>();
            hpTextCtrl.ShowHPText(this.gameObject, "00fe00");
        }
        else
        {
            // Each saved level adds 70 to maxHP: at level 3, a base of 100 becomes 310.
            this.maxHP += PlayerPrefs.GetInt("plyLv") * 70f;
            this.hp = this.maxHP;
        }
        this.gameSysObj = GameObject.Find("GameSystem-Main");
        // The drop table comes from the object named "GameSystem-Main", which must exist when any
        // HPControl starts.
        this.dropObjsGO = this.gameSysObj.GetComponent<GameMaster>().mapObjsGO;
        if (this.gameObject.tag == "Enemy")
        {
            // Y of the sprite's bottom edge: half the rendered height below the centre.
            float fxYPos = this.gameObject.GetComponent<Renderer>().bounds.size.y * -0.5f + this.gameObject.transform.position.y;
            Instantiate(this.enemySpawnFX, new Vector2(this.gameObject.transform.position.x, fxYPos), Quaternion.identity);
        }
    }

    private void Update()
    {
        if (hp <= 0)
        {
            // Clears the shared target marker if it was on this object, so other scripts stop
            // aiming at it.
            if (MarkerShow.markerActor == this.gameObject)
            {
                MarkerShow.markerActor = null;
                Destroy(MarkerShow.markerSelf);
            }

            if(this.gameObject.tag == "Enemy")
            {

                GameMaster.nowEnemyNum--;   //获取敌人数量减一

                GameMaster.killedEnemiesNum++;  //杀敌数量加一

                // Random.Range with ints excludes its upper bound, so dropIndex runs from 0 to 10n
                // for n drop objects. A drop happens on n of the 10n+1 outcomes; with 3 objects
                // that is 3 in 31, about 9.7%.
                int dropIndex = Random.Range(0, dropObjsGO.Length * 10 + 1);
                if (dropIndex <= dropObjsGO.Length - 1) //有概率生成物品箱
                {
                    Instantiate(this.dropObjsGO[dropIndex], this.transform.position, Quaternion.identity);
                }

                // The upper bound is excluded, so this gives 12 to 24 experience.
                int plyExp = Random.Range(12, 25);
                int nowPlyExp = PlayerPrefs.GetInt("plyExp");
                PlayerPrefs.SetInt("plyExp", nowPlyExp + plyExp);
                GameObject numText = Instantiate(this.numTextCanva, this.transform.position, Quaternion.identity);
                NumTextShow numTextCtrl = numText.GetComponent<NumTextShow>();
                numTextCtrl.ShowUINumText("EXP+" + plyExp.ToString(), "ffcc00");

                Destroy(this.gameObject);//杀死自己
            } else if(this.gameObject.tag == "Player")
            {
                // The player object isn't destroyed, so this call runs on each frame that hp stays
                // at or below zero.
                this.gameSysObj.GetComponent<GameMaster>().OnLoseRound();
            } else if (this.gameObject.tag == "Boxes")
            {
                Destroy(this.gameObject);
            }
        }

        //自动回血机制
        if(this.healSpeed > 0 && this.healAmount > 0 && this.hp < this.maxHP && this.hp > 0)
        {
            // IsInvoking keeps only one heal pending at a time. With healSpeed 2, the object
            // regains healAmount every 2 seconds until it is full.
            if (!this.IsInvoking("OnHealing"))
            {
                this.Invoke("OnHealing", this.healSpeed);    //自动回血
            }
        }
    }

    public void OnBeingAttacked(float _attack)
    {
        if (isAttackable)
        {
            // hp may drop below zero here; the next Update handles the death.
            this.hp -= _attack;
            GameObject numText = Instantiate(this.numTextCanva, this.transform.position, Quaternion.identity);
            NumTextShow numTextCtrl = numText.GetComponent<NumTextShow>();
            numTextCtrl.ShowUINumText("-" + _attack.ToString(), "ff0000");
        }
    }

    public void OnBeingHealed(float _amount)
    {
        // No cap at maxHP is applied here, unlike in OnHealing.
        this.hp += _amount;
        GameObject numText = Instantiate(this.numTextCanva, this.transform.position, Quaternion.identity);
        NumTextShow numTextCtrl = numText.GetComponent<NumTextShow>();
        numTextCtrl.ShowUINumText("+" + ((int)_amount).ToString(), "29ff42");
    }

    public void OnBeingAddMaxHP(float _amount)
    {
        this.maxHP += _amount;
        this.hp += _amount;
        GameObject numText = Instantiate(this.numTextCanva, this.transform.position, Quaternion.identity);
        NumTextShow numTextCtrl = numText.GetComponent<NumTextShow>();
        numTextCtrl.ShowUINumText("最大HP+" + ((int)_amount).ToString(), "29ff42");
    }

    private void OnHealing()
    {
        // Adds the full amount only if it fits; otherwise it fills hp to maxHP and shows the
        // smaller gain. For example, maxHP 100, hp 95 and healAmount 10 shows +5. The else branch
        // also brings hp down to maxHP if it had gone above.
        if (this.hp <= this.maxHP - this.healAmount)
        {
            this.hp += this.healAmount;
            GameObject numText = Instantiate(this.numTextCanva, this.transform.position, Quaternion.identity);
            NumTextShow numTextCtrl = numText.GetComponent<NumTextShow>();
            numTextCtrl.ShowUINumText("+" + ((int)this.healAmount).ToString(), "29ff42");
        }
        else
        {
            float newAmount = this.maxHP - this.hp;
            this.hp = this.maxHP;
            GameObject numText = Instantiate(this.numTextCanva, this.transform.position, Quaternion.identity);
            NumTextShow numTextCtrl = numText.GetComponent<NumTextShow>();
            numTextCtrl.ShowUINumText("+" + ((int)newAmount).ToString(), "29ff42");
        }
    }
}
