/*
 * Runs a round-based arena run and its menus. In the Main scene, Start resets the shared statics
 * and enemy stats, builds a walled tile map, scatters objects, then places the player and first
 * wave on free cells. Update turns taps into target markers and, once nowEnemyNum reaches 0,
 * starts the next round: a delayed spawn, map growth every fifth round, stronger enemies, a heal
 * when hurt and a short invulnerable time. Other scripts read statics such as enemyCanMove and
 * playerGameobj; the public methods serve as UI buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameMaster : MonoBehaviour
{
    public GameObject[] mapWallsGO;
    public GameObject[] mapBgGO;
    public GameObject[] mapObjsGO;
    public GameObject onPauseMenu;
    public GameObject onLoseMenu;
    public GameObject drawMarkerCanva;
    public GameObject numTextCanva;
    public GameObject unatkableBuff;
    /// <summary>
    /// Enemy prefabs; enemyMaxHP is indexed in parallel, so it needs at least as many entries.
    /// </summary>
    public GameObject[] enemiesGO;
    /// <summary>
    /// Read by enemy scripts to halt moving and shooting; false while paused or after losing.
    /// </summary>
    public static bool enemyCanMove;
    public static GameObject playerGameobj;
    public int[] mapObjsP; //每个物体的生成概率
    public int mapMaxSizX;
    public int mapMaxSizY;
    public static int maxEnemyNum;
    /// <summary>
    /// Enemies alive in the current wave; a new round starts when it returns to 0.
    /// </summary>
    public static int nowEnemyNum;
    public static int killedEnemiesNum;
    public static int roundsNum;
    public float[] enemyMaxHP;
    public Text helperTextShower;
    public Text loseMenuADText;
    /// <summary>
    /// Index 0 is the Redcan bullet attack, index 1 the Leaf attack.
    /// </summary>
    public float[] enemyAtk;

    private Transform mapHolder;
    private List<Vector2> mapWallsData = new List<Vector2>();
    /// <summary>
    /// Cells holding a map object, so GetRandPosition can avoid them.
    /// </summary>
    private List<Vector2> mapObjsData = new List<Vector2>();

    private string helperTextSel1 = "你好，欢迎来到Crek Crak的世界，在这里，你将通过操作一个绿大头的方式，来探索整个奇幻世界。\n首先，想要瞄准一个敌人，你需要轻击在屏幕上的任何一位敌人，当你看到敌人的脚底下有个三角形时，就说明已经自动锁定了。\n" +
        "屏幕左边的上下左右箭头键是用来移动的，屏幕右边的攻击和瞄准按键，是分别用来发射子弹和瞄准最近敌人（快速锁定）的。\n注意了！每一次生成的敌人数量都会随着波数增加，看你能坚持到第几波！每一波结束后，你将会拥有6秒的无敌时间。\n" +
        "当你吃下过多加速球或者攻击球时，游戏会自动转化为经验值。";
    private string helperTextSel2 = "目前游戏正处于开发阶段，如果你有什么好的点子，请联系我。\n官方玩家讨论群：100000000\n我的邮箱:contact@game-dev.example\n我将会不定时地回复，谢谢！";

    private string helperTextSel3 = "技能：\n所有的技能按键都位于屏幕右下角，围绕于普通攻击按键旁边。\n1.命运刹印：会朝敌人方向发射一个大蓝球，吸收所有碰到的子弹伤害，并尺寸逐渐减小，当碰到墙壁或者是吸收了过多子弹，又或者是已经过了8秒时，将会将所吸收到的所有伤害平分到一个固定范围内的敌人头上，威力可大可小，作为一个主角的护盾也是不错的选择。(CD:20秒;初始威力:60)";

    // Start is called before the first frame update
    void Start()
    {
        // Writes the default save only on the start menu and only when no save exists.
        if(SceneManager.GetActiveScene().name == "StartMenu" && !PlayerPrefs.HasKey("plyExp"))
        {
            PlayerPrefs.SetInt("plyExp", 0);
            PlayerPrefs.SetInt("plyLv", 1);
        }

        if (SceneManager.GetActiveScene().name == "Main")
        {
            // These statics outlive scene loads, so each run resets them here.
            enemyCanMove = true;
            roundsNum = 0;
            playerGameobj = GameObject.Find("Greenhead");
            nowEnemyNum = 0;
            maxEnemyNum = 3;
            killedEnemiesNum = 0;
            // This writes the enemy prefabs' stats and the enemies' shared attacks, so the
            // per-round growth carries into later spawns within a run.
            for (int i = 0; i < enemiesGO.Length; i++)
            {
                enemiesGO[i].GetComponent<HPControl>().maxHP = enemyMaxHP[i];
                enemiesGO[i].GetComponent<HPControl>().hp = enemyMaxHP[i];
            }
            RedcanShoot.bulletAttack = enemyAtk[0];
            LeafShoot.attackAmount = enemyAtk[1];

            // InitMapObjs must run before SetGreenheadPos and EnemiesSpawn, because
            // GetRandPosition relies on mapObjsData.
            InitMap();

            // On a 20 × 20 map this draws between about 11.4 and 14.3.
            float mapObjsCount = Random.Range(mapMaxSizX * mapMaxSizY / 35f, mapMaxSizX * mapMaxSizY / 28f);
            InitMapObjs(mapObjsCount);

            SetGreenheadPos();

            EnemiesSpawn();
        }
    }

    /// <summary>
    /// Builds a mapMaxSizX by mapMaxSizY grid of unit cells under a new Map holder; border cells
    /// get a wall plus a background, the rest a background only, so a 10 × 10 map has 36 wall
    /// cells.
    /// </summary>
    private void InitMap()
    {
        mapHolder = new GameObject("Map").transform;
        mapWallsData.Clear();
        for (int i = 0; i < mapMaxSizX; i++)
        {
            for (int j = 0; j < mapMaxSizY; j++)
            {
                if (i == 0 || j == 0 || i == mapMaxSizX - 1 || j == mapMaxSizY - 1)
                {
                    int rand1 = Random.Range(0, mapWallsGO.Length);
                    GameObject wall = Instantiate(mapWallsGO[rand1], new Vector3(i, j, 0), Quaternion.identity);
                    wall.transform.SetParent(mapHolder);

                    int rand2 = Random.Range(0, mapBgGO.Length);
                    GameObject mapBg = Instantiate(mapBgGO[rand2], new Vector3(i, j, 0), Quaternion.identity);
                    mapBg.transform.SetParent(mapHolder);

                    mapWallsData.Add(new Vector2(i, j));
                }
                else
                {
                    int rand = Random.Range(0, mapBgGO.Length);
                    GameObject mapBg = Instantiate(mapBgGO[rand], new Vector3(i, j, 0), Quaternion.identity);
                    mapBg.transform.SetParent(mapHolder);
                }
            }
        }
    }

    /// <summary>
    /// Candidate cells run from 2 to size minus 3, leaving a free ring between the walls and any
    /// object; each pass of the outer loop picks one candidate cell and tries to fill it.
    /// </summary>
    private void InitMapObjs(float _mapObjsCount)
    {
        mapObjsData.Clear();
        List<Vector2> mapData = new List<Vector2>();
        for(int x = 2; x < mapMaxSizX - 2; x++)
        {
            for(int y = 2; y < mapMaxSizY - 2; y++)
            {
                mapData.Add(new Vector2(x, y));
            }
        }

        // i starts at 1 and the bound is a float, so a count of 11.4 gives passes 1 through 11,
        // eleven in all.
        for (int i = 1; i < _mapObjsCount; i++)
        {
            int rand1 = Random.Range(0, mapData.Count);
            for (int j = 0; j < mapObjsGO.Length; j++)
            {
                // The draw, not j, picks the prefab: a value below mapObjsGO.Length spawns that
                // prefab, so a larger mapObjsP[j] makes a hit at step j less likely; when no step
                // hits, the pass places nothing.
                int rand2 = Random.Range(0, mapObjsP[j]);
                if (rand2 <= mapObjsGO.Length - 1)
                {
                    GameObject mapObj = Instantiate(mapObjsGO[rand2], mapData[rand1], Quaternion.identity);
                    mapObj.transform.SetParent(mapHolder);
                    mapObjsData.Add(mapData[rand1]);
                    // Removing the cell keeps each cell to at most one object.
                    mapData.RemoveAt(rand1);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Draws cells from 1 to size minus 2, inside the walls, until one is not in mapObjsData;
    /// enemies and the player are not checked, so they may share a cell.
    /// </summary>
    private Vector2 GetRandPosition()
    {
        int posX;
        int posY;
        Vector2 posR;
        int takenCount;
        do
        {
            posX = Random.Range(1, mapMaxSizX - 1);
            posY = Random.Range(1, mapMaxSizY - 1);
            posR = new Vector2(posX, posY);
            takenCount = 0;
            for (int i = 0; i < mapObjsData.Count; i++)
            {
                if (posR == mapObjsData[i])
                {
                    takenCount++;
                }
            }
        } while (takenCount != 0);

        return posR;
    }

    /// <summary>
    /// Called from Start and later by name through Invoke; each spawned enemy adds one to
    /// nowEnemyNum.
    /// </summary>
    private void EnemiesSpawn()
    {
        for (int i = 0; i < maxEnemyNum; i++)
        {
            int rand = Random.Range(0, enemiesGO.Length);
            Vector2 posBuf = GetRandPosition();
            Instantiate(enemiesGO[rand], new Vector3(posBuf.x, posBuf.y, 0), Quaternion.identity);
            nowEnemyNum++;
        }
    }

    private void SetGreenheadPos()
    {
        Vector2 posBuf = GetRandPosition();
        Vector3 nextPos = new Vector3(posBuf.x, posBuf.y, 0);
        playerGameobj.transform.position = nextPos;
    }

    // Update is called once per frame
    void Update()
    {
        if (SceneManager.GetActiveScene().name == "Main")
        {
            //lock onto the tapped enemy or object
            if (Input.GetMouseButtonDown(0))
            {
                // A zero-direction raycast returns the collider under the tapped world point.
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if (hit.collider != null)
                {
                    GameObject hitGO = hit.collider.gameObject;
                    // The old marker goes only when the tap hits a new valid target, so tapping
                    // elsewhere keeps the lock.
                    if (MarkerShow.markerSelf != null)
                    {
                        if (hitGO.tag == "Enemy" || hitGO.tag == "PhysObjs")
                        {
                            Destroy(MarkerShow.markerSelf);
                        }
                    }
                    if (hitGO.tag == "Enemy" || hitGO.tag == "PhysObjs")
                    {
                        GameObject marker = Instantiate(drawMarkerCanva, Vector2.zero, Quaternion.identity);
                        marker.GetComponent<MarkerShow>().ShowMarker(hitGO);
                    }
                }
            }

            // nowEnemyNum stays 0 during the 4-second spawn delay, so the IsInvoking check lets
            // this block run once per cleared wave.
            if (nowEnemyNum == 0 && !IsInvoking("EnemiesSpawn"))
            {
                Invoke("EnemiesSpawn", 4);
                roundsNum++;
                // Rounds 5, 10 and so on up to 45 grow the map by 2 per axis, nine times at most;
                // a 20 × 20 map becomes 22 × 22 at round 5.
                if (roundsNum % 5 == 0 && roundsNum <= 45)
                {
                    mapMaxSizX += 2;
                    mapMaxSizY += 2;
                    for (int i = 0; i < mapHolder.transform.childCount; i++)
                    {
                        Destroy(mapHolder.transform.GetChild(i).gameObject);
                    }
                    Destroy(mapHolder.gameObject);
                    InitMap();
                    // A rebuilt map's object count follows the round number instead of the map
                    // area.
                    InitMapObjs(roundsNum + 1);
                    SetGreenheadPos();
                }
                
                //show up that player maximum enemy adds
                GameObject numShowBuff = Instantiate(numTextCanva, playerGameobj.transform.position, Quaternion.identity);
                numShowBuff.GetComponent<NumTextShow>().ShowUINumText("最大敌人数+1", "ff3506");
                
                // Each prefab's max HP rises by 3 to 10 percent and is truncated, so 100 × 1.07
                // gives 107; the wave spawned 4 seconds later uses it.
                for (int j = 0; j < enemiesGO.Length; j++)
                {
                    HPControl enemyHP = enemiesGO[j].GetComponent<HPControl>();
                    float hpRise = Random.Range(3, 11) / 100f;
                    int newMaxHP = (int)(enemyHP.maxHP * (hpRise + 1));
                    
                    enemyHP.maxHP = newMaxHP;
                    enemyHP.hp = newMaxHP;
                }

                // One rise is shared by both enemy kinds: 20 at 10 percent becomes 22.
                float atkRise = Random.Range(5, 16) / 100f;
                RedcanShoot.bulletAttack = (int)(RedcanShoot.bulletAttack * (atkRise + 1));
                LeafShoot.attackAmount = (int)(LeafShoot.attackAmount * (atkRise + 1));

                //heal stuff
                HPControl plyHp = playerGameobj.GetComponent<HPControl>();
                if (plyHp.hp < plyHp.maxHP)
                {
                    // With 4 enemies and healAmount 10 this gives 20; a player at 15 HP is healed
                    // by 20, while one at 50 of 100 is healed by 50 to full.
                    float remHeal = (int)(maxEnemyNum * plyHp.healAmount / 2);
                    if (plyHp.hp <= remHeal)
                    {
                        plyHp.OnBeingHealed(remHeal);
                    }
                    else
                    {
                        plyHp.OnBeingHealed(plyHp.maxHP - plyHp.hp);
                    }
                }

                // The player is shielded for 10 seconds; OnMakingPlyAttackable undoes this when
                // invoked by name.
                plyHp.isAttackable = false;
                unatkableBuff.SetActive(true);
                Invoke("OnMakingPlyAttackable", 10);

                // The spawn runs 4 seconds later, so it already sees the increased count.
                maxEnemyNum++;
            }
        }
    }

    private void OnMakingPlyAttackable()
    {
        HPControl plyHp = playerGameobj.GetComponent<HPControl>();
        unatkableBuff.SetActive(false);
        plyHp.isAttackable = true;
    }

    public void StartGame()
    {
        SceneManager.LoadScene("Main");
    }

    public void EndGame()
    {
        Application.Quit();
    }

    public void OnPause()
    {
        onPauseMenu.SetActive(true);
        enemyCanMove = false;
    }

    public void OnResume()
    {
        onPauseMenu.SetActive(false);
        enemyCanMove = true;
    }

    /// <summary>
    /// enemyCanMove is static and survives the scene load, so it is restored here.
    /// </summary>
    public void OnBackToMenu()
    {
        enemyCanMove = true;
        SceneManager.LoadScene("StartMenu");
    }

    public void OnHelperMenu()
    {
        SceneManager.LoadScene("HelperMenu");
    }

    /// <summary>
    /// Selections 1 to 3 pick a help text; any other value clears it.
    /// </summary>
    public void OnHelperSelected(int _selection)
    {
        switch (_selection)
        {
            case 1:
                helperTextShower.text = helperTextSel1;
                break;
            case 2:
                helperTextShower.text = helperTextSel2;
                break;
            case 3:
                helperTextShower.text = helperTextSel3;
                break;
            default:
                helperTextShower.text = "";
                break;
        }
    }

    public void OnLoseRound()
    {
        enemyCanMove = false;
        onLoseMenu.SetActive(true);
        loseMenuADText.text = "你共击杀了 " + killedEnemiesNum.ToString() + " 个敌人\n你共挺过了 " + roundsNum.ToString()
            + " 波攻击";
    }

    public void OnRestartRound()
    {
        enemyCanMove = true;
        onLoseMenu.SetActive(false);
        SceneManager.LoadScene("Main");
    }

    public void OnSettingsMenu()
    {
        SceneManager.LoadScene("SettingsMenu");
    }

    public void OnDeletingSlot()
    {
        PlayerPrefs.SetInt("plyExp", 0);
        PlayerPrefs.SetInt("plyLv", 1);
    }

    public void OnQuickAim()
    {
        GreenheadShoot gs = playerGameobj.GetComponent<GreenheadShoot>();
        GameObject closestEnemy = gs.GetClosestEnemy();

        // This uses the result from GetClosestEnemy. With no enemy there is nothing to lock, and
        // the marker is replaced only when that object is tagged Enemy.
        if (closestEnemy == null)
        {
            return;
        }
        if (MarkerShow.markerSelf != null && closestEnemy.tag == "Enemy")
        {
            Destroy(MarkerShow.markerSelf);
        }
        if (closestEnemy.tag == "Enemy")
        {
            GameObject marker = Instantiate(drawMarkerCanva, Vector2.zero, Quaternion.identity);

            marker.GetComponent<MarkerShow>().ShowMarker(closestEnemy);
        }
    }
}
