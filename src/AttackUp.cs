/*
 * Pickup that, when the Player touches it, raises the shared GreenheadShoot.bulletAttack by 5 to
 * 20 percent, or instead adds 16 to 32 EXP in PlayerPrefs when the raise would pass a cap of plyLv
 * × 55 × roundsNum; a floating NumTextShow label shows either result.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AttackUp : MonoBehaviour
{
    private float addAtk;
    public GameObject numTextCanva;

    private GameObject gameSysGO;

    void Start()
    {
        gameSysGO = GameObject.Find("GameSystem-Main");
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // Unity defers the destroy to the end of the frame, so the rest of this method still
            // runs.
            Destroy(gameObject);
            float addRate = Random.Range(5, 21) / 100f;
            addAtk = (int)(GreenheadShoot.bulletAttack * addRate);

            // Level 2 in round 3 gives a cap of 330; during the first wave roundsNum is 0, so the
            // cap is 0.
            float atkCap = PlayerPrefs.GetInt("plyLv") * 55 * GameMaster.roundsNum;

            if (addAtk + GreenheadShoot.bulletAttack > atkCap)
            {
                int expValue = Random.Range(16, 33);
                int origExp = PlayerPrefs.GetInt("plyExp");
                PlayerPrefs.SetInt("plyExp", origExp + expValue);

                GameObject expShowBuff = Instantiate(numTextCanva, other.transform.position, Quaternion.identity);
                expShowBuff.GetComponent<NumTextShow>().ShowUINumText("EXP+" + expValue.ToString(), "ffcc00");
            }
            else
            {
                GreenheadShoot.bulletAttack += addAtk;

                GameObject atkShowBuff = Instantiate(numTextCanva, other.transform.position, Quaternion.identity);
                atkShowBuff.GetComponent<NumTextShow>().ShowUINumText("攻击+" + ((addRate * 100).ToString() + "%"), "aeff00");
            }
        }
    }
}
