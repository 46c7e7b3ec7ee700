/*
 * Drives one player character in the gold-mining fight. It builds the worn model, weapon, lantern
 * and bag from PlayerData, then moves the character in one of two ways: from joystick axes on the
 * Rigidbody, or through a NavMeshAgent for touch control and other players. The GoldCount setter
 * is the hub of the class. Each change clamps at zero, refreshes the light ring, name label and
 * HUD, and recomputes walk speed and score. It also picks a bag tier, which sets how many pieces
 * each throw fires. Throwing runs attack, then doShoot, which schedules attackEnd. Digging runs
 * dig, then playDigEffect, which starts stopDig. A hit either drops five gold or, below five,
 * kills through goDead until relive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.obrerio.miner.pbm;
using Assets.Scripts.tool;

using Assets.Scripts.manager;

using Assets.Scripts;
using UnityEngine.UI;
using PigeonCoopToolkit.Effects.Trails;
using Assets;

public class PlayerController : MonoBehaviour
{

    /// <summary>
    /// Replaced in initWearInfo by the Animator on the freshly loaded model, so any value assigned
    /// earlier is discarded.
    /// </summary>
    public Animator animator;
    private AnimatorStateInfo animatorState;
    private RuntimeAnimatorController animatorController;
    /// <summary>
    /// Set true at once when an attack starts, but cleared 0.1 seconds after the attack ends
    /// through setIsAttack, so isActing stays true for that short gap.
    /// </summary>
    private bool isAttacking = false;
    private bool isPreAttack = false;
    private bool isDigging = false;
    private bool isHurting = false;
    private int killCount = 0;//杀人数
    private int totalPoint = 0;//总分
    public bool isDead = false;//玩家是否死亡
    /// <summary>
    /// Recomputed by the GoldCount setter from the gold carried; the Walkspeed getter returns a
    /// fixed value instead while the speed buff is active.
    /// </summary>
    private float walkspeed = GameConst.INIT_MOVE_SPEED;
    /// <summary>
    /// Upper bound on how far the joystick-driven body turns toward the input direction, in degrees
    /// per second.
    /// </summary>
    private float rotationDegreePerSecond = 1000f;
    public GameObject[] characters;
    public int currentChar = 0;
    /// <summary>
    /// Angular step, in degrees, between neighbouring pieces in one throw; doShoot spreads the
    /// pieces at multiples of it.
    /// </summary>
    private int shootAnger = GameConst.INIT_SHOOT_ANGER;//子弹散射角
    private float goldCheckDistance = 1f;//检测金块碰撞距离
    private float deadGoldDistance = 4f;//死亡爆金块的 金块半径
    private float goldHallCheckDistance = 2f;//检测挖取金矿的距离
    private float goldHallCheckAnage = 80f;//检测挖取金矿的角度
    /// <summary>
    /// Gold carried, which is also the ammunition for throws; always written through GoldCount so
    /// it never goes below zero.
    /// </summary>
    private int goldCount = GameConst.INIT_BULLET_COUNT;
    /// <summary>
    /// Toggled by gotoState against dwarfWeapon: state 0 shows dwarfWeapon, state 1 shows this one,
    /// and -1 hides both.
    /// </summary>
    GameObject goleWeapon;
    GameObject dwarfWeapon;
    Quaternion nameOriQue;
    Vector3 nameOriPos;
    private string playerName = GameConst.MY_NAME;


    private int playerState;//玩家状态1：有目标金矿需要挖，0：没有，需要寻找，

    /// <summary>
    /// Hall this player has claimed by setting its GoldHallController.IsDigging; stopDig, goDead,
    /// goDeadWay and huDunDead clear it.
    /// </summary>
    private GameObject curGoldHall;//当前选择的金矿
    private GameObject curClickGoldHall;

    AnimationClip throwClip;
    AnimationClip digClip;

    GameObject bagSkin;
    GameObject lightShadow;
    /// <summary>
    /// Bag tier (0 to 4) currently shown; the GoldCount setter compares against it to decide
    /// whether to swap the bag prefab.
    /// </summary>
    int bagState = 0;

    public NavMeshAgent agent;
    BuffManagerController buffManager;
    GameObject buffPoint;
    GameContoller gameController;
    GameObject crown;
    ReliveController reliveCon;
    /// <summary>
    /// True for the locally controlled player. Only that player updates HUD elements, plays its own
    /// notices and sends kill, die and attack messages.
    /// </summary>
    public bool isSelf = true;
    /// <summary>
    /// Renderer whose first material's emission colour setHurtFalse resets to black.
    /// </summary>
    SkinnedMeshRenderer matAp;
    Material matNomal;
    Material matTransparent;
    /// <summary>
    /// Bag's SpeedCutRes read as a percentage, so 30 becomes 0.3 and cuts the gold slowdown in the
    /// GoldCount setter by that fraction.
    /// </summary>
    float bagSpeedCutRes = 0;
    /// <summary>
    /// Weapon's PickRate as a fraction; doShoot multiplies throw force by (1 + weaponRate), so a
    /// PickRate of 20 throws at 1.2 times the base force.
    /// </summary>
    float weaponRate = 0;

    /// <summary>
    /// Prefix of the bag prefabs, loaded as "Store/&lt;bagModel&gt;_&lt;tier&gt;". It stays bag_A
    /// unless a bag is worn.
    /// </summary>
    string bagModel = "bag_A";
    Transform bagTran;
    Transform shootPoint;
    //bullet
    int muchBullet;//每次扔的子彈數
    Vector2 vet2ZERO = Vector2.zero;

    PlayerData playerData;

    /// <summary>
    /// When true, FixedUpdate no longer feeds speed to the agent; agentTarget sets it back to false
    /// on every new destination.
    /// </summary>
    bool isForceStop = false;
    private Trail tail;

    /// <summary>
    /// Fetches GameController before initWearInfo runs, because the GoldCount and KillCount setters
    /// called there refresh the scoreboard through it. Scene objects named GameController and
    /// BuffPoint, and a Crown child, must exist, or Find returns null and the following member
    /// access throws.
    /// </summary>
    void Start()
    {
        buffManager = GetComponent<BuffManagerController>();
        agent = GetComponent<NavMeshAgent>();
        buffPoint = GameObject.Find("BuffPoint");
        gameController = GameObject.Find("GameController").GetComponent<GameContoller>();
        crown = transform.FindChild("Crown").gameObject;
        if (isSelf)
        {
            gameObject.GetComponent<AudioListener>().enabled = true;
            Debug.Log("playerContrull init");
        }
        initWearInfo();
    }


    /// <summary>
    /// Rebuilds the fight model and its attachments from PlayerData.wearDic, keyed by PropType,
    /// where a prop id of 0 means nothing is worn in that slot. After the attachments it resets
    /// state and counters. The setters it calls at the end need the bones, bag model and speed
    /// factor found above, so those steps must come first.
    /// </summary>
    public void initWearInfo()
    {
        //部位
        Transform modelTran = transform.Find("Model");
        //移除模型
        Tool.removeAllChild(modelTran);

        // Without PlayerData, or with prop id 0 for the role, the default model_A is used.
        string modelName = string.Empty;
        if (PlayerData != null && PlayerData.wearDic[PropType.ROLE_MODEL] != 0)
        {
            modelName = Assets.tool.PropTool.getConfigByPropid("propMod", PlayerData.wearDic[PropType.ROLE_MODEL]);
        }
        else
        {
            modelName = "model_A";
        }

        // The model prefab is "Store/<name>_Fight". Its old children are removed first, so calling
        // this again replaces the model instead of stacking a second copy.
        GameObject model = Tool.getObjectResource("Store/" + modelName + "_Fight", modelTran);
        model.transform.localPosition = new Vector3(0, 0, 0);
        model.transform.localEulerAngles = Vector3.zero;
        model.transform.localScale = new Vector3(1, 1, 1);


        // These bone paths are fixed. A model whose hierarchy differs makes Find return null, and
        // .gameObject then throws a NullReferenceException.
        dwarfWeapon = model.transform.Find("Hip/Spine/Ribcage/Arm_Upper_R/Arm_Lower_R/Hand_R/Hand__End_R/dwarf_hoe").gameObject;
        goleWeapon = model.transform.Find("Hip/Spine/Ribcage/Arm_Upper_R/Arm_Lower_R/Hand_R/Hand__End_R/Gold").gameObject;

        shootPoint = model.transform.Find("Hip/Spine/Ribcage/Arm_Upper_R/Arm_Lower_R/Hand_R/shootpoint");
        bagTran = model.transform.Find("Hip/Spine/Ribcage");

        matAp = model.transform.FindChild("Engineer").gameObject.GetComponent<SkinnedMeshRenderer>();


        animator = model.GetComponent<Animator>();

        string weaponModel = string.Empty;
        //武器
        if (PlayerData != null && PlayerData.wearDic[PropType.WEAPON] != 0)
        {
            weaponRate = DataBase.Weapon.getBySid(PlayerData.wearDic[PropType.WEAPON]).PickRate / 100f;
            weaponModel = Assets.tool.PropTool.getConfigByPropid("propMod", PlayerData.wearDic[PropType.WEAPON]);
        }
        else
        {
            weaponModel = "weapon_A";
        }
        // The weapon prefab is parented under the hoe bone after that bone's children are cleared.
        // Its local transform is zeroed so it sits exactly on the hand.
        Object weaponPrefab = Resources.Load("Store/" + weaponModel);
        Transform tranWeapon = dwarfWeapon.transform;
        Tool.removeAllChild(tranWeapon);
        GameObject weapon = Instantiate(weaponPrefab, tranWeapon) as GameObject;
        weapon.transform.localEulerAngles = new Vector3(0, 0, 0);
        weapon.transform.localPosition = new Vector3(0, 0, 0);
        weapon.transform.localScale = new Vector3(1, 1, 1);

        //灯光
        if (PlayerData != null && PlayerData.wearDic[PropType.LANTERN] != 0)
        {
            //雇员头灯
            GameObject lightHat = transform.FindChild("ShotLight").gameObject;
            Tool.removeAllChild(lightHat.transform);
            // Only runs when a lantern is worn. Otherwise the ShotLight object keeps whatever
            // children it already had.
            GameObject lanternObj = Tool.getObjectResource("Store/" + Assets.tool.PropTool.getConfigByPropid("propMod", PlayerData.wearDic[PropType.LANTERN]), lightHat.transform);
            lanternObj.transform.localEulerAngles = new Vector3(0, 0, 0);
            lanternObj.transform.localPosition = new Vector3(0, 0, 0);
            lanternObj.transform.localScale = new Vector3(1, 1, 1);
        }
        //背包
        if (PlayerData != null && PlayerData.wearDic[PropType.BAG] != 0)
        {
            // When no bag is worn, bagModel and bagSpeedCutRes keep their previous values, which
            // on a fresh component are bag_A and 0.
            bagModel = Assets.tool.PropTool.getConfigByPropid("propMod", PlayerData.wearDic[PropType.BAG]);
            bagSpeedCutRes = DataBase.Bag.getBySid(PlayerData.wearDic[PropType.BAG]).SpeedCutRes / 100f;
        }

        // The hoe is shown first, then the crown is hidden and the counters reset. Assigning
        // GoldCount last also draws the tier-0 bag, since tier 0 always reloads its prefab.
        gotoState(0);
        setCrown(false);
        PlayerState = 0;
        KillCount = 0;
        TotalPoint = 0;
        GoldCount = GameConst.INIT_BULLET_COUNT;
    }

    /// <summary>
    /// Refreshes the visuals that depend on gold, and does nothing once the game is over. For the
    /// local player it sizes the ground light ring and updates the HUD count. For other players it
    /// writes the overhead label, shows a yellow gold count, and reloads the country flag.
    /// </summary>
    public void updateNameAndGold()
    {
        if (GameContoller.isGameover)
        {
            return;
        }
        // Only logged; the GoldCount setter already clamps values at zero, so this reports a
        // direct write to goldCount.
        if (GoldCount < 0)
        {
            Debug.Log("GoldCount < 0");
        }
        GameObject shotLight = transform.FindChild("ShotLight").gameObject;
        shotLight.SetActive(false);
        //光圈变换
        if (isSelf && goldCount > 0 && goldCount < 5)
        {
            shotLight.SetActive(true);
            shotLight.transform.localScale = new Vector3(2, 10, 0);
        }
        else if (isSelf && goldCount >= 5 && goldCount < 10)
        {
            shotLight.SetActive(true);
            shotLight.transform.localScale = new Vector3(3, 10, 0);
        }
        else if (isSelf && goldCount >= 10 && goldCount < 15)
        {
            shotLight.SetActive(true);
            shotLight.transform.localScale = new Vector3(5, 10, 0);
        }
        else if (isSelf && goldCount >= 15 && goldCount < 20)
        {
            shotLight.SetActive(true);
            shotLight.transform.localScale = new Vector3(7, 10, 0);
        }
        else if (isSelf && goldCount >= 20)
        {
            shotLight.SetActive(true);
            shotLight.transform.localScale = new Vector3(9, 10, 0);
        }
        else
        {
            shotLight.SetActive(false);
        }
        if (isSelf)
        {
            GameObject otherName = transform.FindChild("OtherName").gameObject;
            otherName.SetActive(false);
           
            GameObject goldCountObj = GameObject.Find("EasyTouchControlsCanvas/GoldCount");
            goldCountObj.GetComponent<Text>().text = GoldCount.ToString();
            goldCountObj.GetComponent<Animation>().Play();
           
        }
        else
        {

            // On this map other players' names and gold are hidden entirely.
            if (GameConfig.mapName == "com_3")
            {
                GameObject otherName = transform.FindChild("OtherName").gameObject;
                otherName.SetActive(false);
            }
            else
            {
                GameObject nameText = transform.FindChild("OtherName").FindChild("NameText").gameObject;
                // The label uses TextMesh rich text for the coloured count, while the shadow copy
                // repeats the same text without colour tags so it can sit behind as an outline.
                nameText.GetComponent<TextMesh>().text = PlayerName + "\n" + "<color=#ffeb63>" + goldCount + "</color>" + "  Gold";

                GameObject nameShadow = transform.FindChild("OtherName").FindChild("NameShadow").gameObject;
                nameShadow.GetComponent<TextMesh>().text = PlayerName + "\n" + goldCount + "  Gold";

                //国旗
                Tool.removeAllChild(transform.Find("OtherName/Quad"));
                // The flag prefab comes from "Country/<country>", so PlayerData must be set for
                // every non-local player. Quad's children are removed first so only one flag
                // remains.
                GameObject model = Tool.getObjectResource("Country/" + PlayerData.country, transform.Find("OtherName/Quad"));
            }
        }
    }

    /// <summary>
    /// Ignored after game over or when no Crown child was found.
    /// </summary>
    public void setCrown(bool value)
    {
        if (!GameContoller.isGameover && crown != null)
        {
            crown.SetActive(value);
        }
    }



    public int GoldCount
    {
        get
        {
            return goldCount;
        }
        set
        {
            // Negative results from subtractions such as GoldCount -= 1 are clamped to 0.
            if (value <= 0)
            {
                value = 0;
            }
            goldCount = value;
            updateNameAndGold();
            // Gold slows the player hyperbolically. With bagSpeedCutRes 0.5 and 10 gold the speed
            // is INIT_MOVE_SPEED / (1 + INIT_SPEED_DOWN * 5); with no gold it is INIT_MOVE_SPEED.
            Walkspeed = GameConst.INIT_MOVE_SPEED / (1 + GameConst.INIT_SPEED_DOWN * (1 - bagSpeedCutRes) * goldCount);
            updataTotalPoint();


            //背包状态
            //金子的数量（0-4:0,5-9:1,10-14:2,15-19:3,20-25:4）

            GameObject bagPrefab = null;
            // Anything above 19 falls into tier 4; there is no upper cap here.
            int bagS = 0;
            if (goldCount <= 4)
            {
                bagS = 0;
            }
            else if (goldCount <= 9)
            {
                bagS = 1;
            }
            else if (goldCount <= 14)
            {
                bagS = 2;
            }
            else if (goldCount <= 19)
            {
                bagS = 3;
            }
            else
            {
                bagS = 4;
            }

            // Pieces per throw are one more than the tier, except with no gold. For example, 3
            // gold throws 1, 7 gold throws 2, 22 gold throws 5, and 0 gold throws 0.
            MuchBullet = goldCount == 0 ? 0 : bagS + 1;

            // Tier 0 reloads on every change, while higher tiers reload only when the tier
            // changes. Setting parent keeps the world pose, so the ribcage is moved to the world
            // origin with identity rotation first. That makes the bag prefab's own position and
            // rotation become its offset from the ribcage.
            if (bagS == 0 || bagS != bagState)
            {
                bagPrefab = Resources.Load("Store/" + this.bagModel + "_" + bagS) as GameObject;
                bagState = bagS;
                Destroy(bagSkin);
                bagSkin = Instantiate(bagPrefab);
                bagTran.transform.rotation = new Quaternion(0, 0, 0, 1);
                bagTran.transform.position = new Vector3();
                bagSkin.transform.parent = bagTran;


                if (isSelf)
                {
                    //灯光
                    GameObject lightShadowObj = Resources.Load("Effect/LightShadow" + bagS) as GameObject;
                    Destroy(lightShadow);
                    Transform lightShadowParent = transform.FindChild("LightShadow");
                    lightShadow = Instantiate(lightShadowObj, lightShadowParent) as GameObject;
                    lightShadow.transform.localPosition = Vector3.zero;
                }
            }
        }

    }

    public int MuchBullet
    {
        get
        {
            return muchBullet;
        }
        // Updates the five HUD gold icons for the local player. It hides all five and then enables
        // the first muchBullet of them, so values above 5 would look up an icon that is not found.
        // The value is stored even after game over, and only the HUD update is skipped.
        set
        {
            int oldMuchBullet = muchBullet;
            muchBullet = value;
            if (isSelf)
            {
                if (GameContoller.isGameover)
                {
                    return;
                }
                for (int i = 0; i < 5; i++)
                {//界面先显示5颗
                    GameObject.Find("EasyTouchControlsCanvas/ShotGun/GoldIcon" + (i + 1)).GetComponent<Image>().enabled = false;
                }
                for (int i = 0; i < muchBullet; i++)
                {
                    GameObject.Find("EasyTouchControlsCanvas/ShotGun/GoldIcon" + (i + 1)).GetComponent<Image>().enabled = true;
                }

                //显示颗数增加播放动画
                if (oldMuchBullet < value)
                {
                    GameObject.Find("EasyTouchControlsCanvas/ShotGun/GoldIcon" + (oldMuchBullet + 1)).GetComponent<Animation>().Play();
                }
            }
        }
    }

    /// <summary>
    /// Must be assigned before Start runs for initWearInfo to apply worn items. Without it, the
    /// defaults are used and PlayerName is empty.
    /// </summary>
    internal PlayerData PlayerData
    {
        get
        {
            return playerData;
        }

        set
        {
            playerData = value;
        }
    }

    public string PlayerName
    {
        get
        {
            if (playerData != null)
            {
                return playerData.roleName;
            }
            return string.Empty;
        }
    }

    public bool IsHurting
    {
        get { return isHurting; }
        set
        {
        }
    }
    /// <summary>
    /// Cancels any pending scheduled call of itself before clearing the hurt flag and turning off
    /// the first material's emission glow.
    /// </summary>
    private void setHurtFalse()
    {
        CancelInvoke("setHurtFalse");
        isHurting = false;
        matAp.materials[0].SetColor("_EmissionColor", new Color(0, 0, 0));
    }

    public bool IsAttacking
    {
        get { return isAttacking; }
        // Starting sets the flag and the animator Attack parameter at once. Ending sets the
        // animator parameter to 0 now but clears the flag 0.1 seconds later, which briefly blocks
        // a new attack or dig right after a throw.
        set
        {

            if (value)
            {

                isAttacking = value;
                animator.SetInteger("Attack", 1);
            }
            else
            {
                Invoke("setIsAttack", 0.1f);
                animator.SetInteger("Attack", 0);
            }
        }

    }

    private void setIsAttack()
    {
        isAttacking = false;
    }

    public int PlayerState
    {
        get { return playerState; }
        // For the local joystick player this swaps the Attack and Dig buttons: state 0 shows
        // Attack and hides Dig, and state 1 shows Dig and hides Attack. Other values change
        // neither button.
        set
        {
            playerState = value;
            if (isSelf && GameConfig.contolType == (int)GameConfig.ControlType.JOYSTICK)
            {
                if (playerState == 0)
                {
                    GameObject.Find("AttackBtn").GetComponent<ETCButton>().visible = true;
                    GameObject.Find("DigBtn").GetComponent<ETCButton>().visible = false;
                }
                else if (playerState == 1)
                {
                    GameObject.Find("AttackBtn").GetComponent<ETCButton>().visible = false;
                    GameObject.Find("DigBtn").GetComponent<ETCButton>().visible = true;
                }
            }
        }
    }


    public bool IsDigging
    {
        get { return isDigging; }
        // Mirrors the flag into the animator's integer Dig parameter (1 or 0), which drives the
        // dig animation.
        set
        {
            isDigging = value;
            if (value)
            {
                animator.SetInteger("Dig", 1);
            }
            else
            {
                animator.SetInteger("Dig", 0);
            }
        }
    }

    public float Walkspeed
    {
        // While the speed buff is active this returns 1.5 times the base speed, ignoring the gold
        // weight. The stored weighted speed returns once the buff ends.
        get
        {
            if (buffManager.IsJiaSu)
            {
                return GameConst.INIT_MOVE_SPEED * 1.5f;
            }

            return walkspeed;
        }
        set
        {
            walkspeed = value;
        }
    }

    public int KillCount
    {
        get
        {
            return killCount;
        }
        // Every kill count change also recomputes the total score.
        set
        {
            killCount = value;
            updataTotalPoint();
        }
    }

    public int TotalPoint
    {
        get
        {
            return totalPoint;
        }
        set
        {
            totalPoint = value;
        }
    }
    /// <summary>
    /// Score is gold times TOTALPOINT_PERSENT_GOLD plus kills times TOTALPOINT_PERSENT_KILL,
    /// truncated to int. Skipping after game over freezes the final score, and the game controller
    /// is told to refresh its ranking.
    /// </summary>
    private void updataTotalPoint()
    {
        if (GameContoller.isGameover)
        {
            return;
        }
        TotalPoint = (int)((GoldCount * GameConst.TOTALPOINT_PERSENT_GOLD + KillCount * GameConst.TOTALPOINT_PERSENT_KILL));
        if (gameController != null)
        {
            gameController.updateGarade(string.Empty);
        }
    }

    /// <summary>
    /// Only 0, 1 and -1 have an effect; any other value leaves both held objects as they are.
    /// </summary>
    public void gotoState(int type = 0)//0:挖矿，1：攻击
    {
        if (type == 0)
        {
            dwarfWeapon.SetActive(true);
            goleWeapon.SetActive(false);
        }
        else if (type == 1)
        {
            dwarfWeapon.SetActive(false);
            goleWeapon.SetActive(true);
        }
        else if (type == -1)
        {
            dwarfWeapon.SetActive(false);
            goleWeapon.SetActive(false);
        }
    }

    public bool isActing()
    {
        return IsAttacking || IsDigging;
    }

    /// <summary>
    /// Runs one of two movement modes. The local joystick player is moved here by Rigidbody
    /// velocity. Touch-controlled and other players are moved by the NavMeshAgent, and here they
    /// only have their speed and animation adjusted.
    /// </summary>
    void FixedUpdate()
    {
        //ET摇杆控制玩家运动
        if (animator != null && animator.isInitialized && !isDead && isSelf && GameConfig.contolType == (int)GameConfig.ControlType.JOYSTICK)
        {

            float horizontalAxis = ETCInput.GetAxis("Horizontal");
            float verticalAxis = ETCInput.GetAxis("Vertical");

            Vector3 vet3Motion;
            vet3Motion = new Vector3(horizontalAxis, 0, verticalAxis);

            // Diagonal input is clamped to unit length, so (1, 0, 1) becomes about (0.707, 0,
            // 0.707) and diagonals are not faster.
            if (vet3Motion.sqrMagnitude > 1)
            {
                vet3Motion.Normalize();
            }

            float moveFaceSpeed;

            if (vet3Motion != Vector3.zero && !isActing())
            {
                moveFaceSpeed = 1;
            }
            else
            {
                moveFaceSpeed = 0;
            }

            // Velocity is always along the body's facing, not the raw input. The body therefore
            // curves toward the stick direction at the turn-rate limit, and while attacking or
            // digging it neither turns nor moves.
            if (vet3Motion != Vector3.zero && !isActing())//只有动作改变时在改变角度,防止在攻击的时候改变角度
            {
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(vet3Motion, Vector3.up),
                         rotationDegreePerSecond * Time.deltaTime);
            }
            GetComponent<Rigidbody>().velocity = transform.forward * moveFaceSpeed * Walkspeed;
            animator.SetFloat("Speed", moveFaceSpeed);

        }

        //播放自己的角色动作
        if (animator != null)
        {
            // The Rigidbody is kept still because the agent moves the transform. The animator
            // speed is reset to 0 and raised to 1 only while the agent still has more than 0.1
            // units of path to cover. Acting sets the agent speed to 0, so the player halts
            // mid-path while attacking or digging.
            if (!isSelf || (isSelf && GameConfig.contolType == (int)GameConfig.ControlType.TOUCH))
            {
                if (!isDead)
                {
                    if (!animator.isInitialized)
                    {
                        return;
                    }
                    GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                    animator.SetFloat("Speed", 0);
                    float moveFaceSpeed;
                    if (!isActing())
                    {
                        moveFaceSpeed = 1;
                    }
                    else
                    {
                        moveFaceSpeed = 0;
                    }
                    //重设agent的速度
                    if (!isForceStop && agent.hasPath && agent.remainingDistance > 0.1f)
                    {
                        agent.speed = Walkspeed * moveFaceSpeed;
                        animator.SetFloat("Speed", 1 * moveFaceSpeed);
                    }

                }
            }

        }
    }


    /// <summary>
    /// After game over nothing here runs. Only the living local player checks for gold pickups and
    /// diggable halls each frame.
    /// </summary>
    void Update()
    {

        if (GameContoller.isGameover)
        {
            return;
        }

        if (isSelf && !isDead)
        {
            if (Input.GetKeyDown(KeyCode.R))
            {
                IsHurting = true;
            }

            //金块检测
            checkGoldDrop();

            //检测可挖掘金矿
            digGoldHall();

        }

        //检测爆气瓶道具
        if (Vector3.Distance(buffPoint.transform.position, transform.position) <= 2 && !isDead)
        {
            buffPoint.transform.position = new Vector3(0, -50, 0);//重置道具到地下
            buffManager.EnergyLevel = 5;//重置人的能量等级
        }
    }

    /// <summary>
    /// 检测是否挖金矿
    /// </summary>
    public bool digGoldHall()
    {
        bool action = false;
        if (curGoldHall != null)
        {  //判断前方金矿是否可以挖取
            float distance = Vector3.Distance(curGoldHall.transform.position, transform.position);//到金矿最近距离
            Vector3 v = (curGoldHall.transform.position - transform.position);
            Vector3 forN = transform.forward;
            float ang = Vector3.Angle(v, forN);
            if (distance < goldHallCheckDistance && ang < goldHallCheckAnage)
            {
                action = true;
                //挖取
                if ((isSelf && GameConfig.contolType == (int)GameConfig.ControlType.TOUCH) || !isSelf)
                {
                    dig();
                }
            }
            else
            {
                action = false;
                // Clearing the hall's flag releases the claim, so any player's scan can pick it
                // again.
                curGoldHall.GetComponent<GoldHallController>().IsDigging = false;
            }
        }
        if (!action)
        {
            //清空后面查找时的状态
            if (isSelf)
            {
                //关闭高亮显示
                foreach (GameObject goldHallObj in GameContoller.goldHallArr)
                {
                    // Highlights are cleared on every hall before the scan, so at most one Sigo
                    // marker stays on, the one for the hall found below.
                    goldHallObj.transform.FindChild("Sigo").gameObject.SetActive(false);
                }
            }
            //在前方一定范围搜索金矿
            for (int i = 0; i < GameContoller.goldHallArr.Count; i++)
            {
                GameObject goldHallObj = (GameObject)GameContoller.goldHallArr[i];

                if (goldHallObj.GetComponent<GoldHallController>().IsDigging)
                {
                    continue;
                }
                float distance = Vector3.Distance(goldHallObj.transform.position, transform.position);//到金矿最近距离
                Vector3 v = (goldHallObj.transform.position - transform.position);
                Vector3 forN = transform.forward;
                float ang = Vector3.Angle(v, forN);


                if (distance < goldHallCheckDistance && ang < goldHallCheckAnage)
                {
                    curGoldHall = goldHallObj;
                    action = true;
                    goldHallObj.GetComponent<GoldHallController>().IsDigging = true;
                    if (isSelf)
                    {
                        PlayerState = 1;
                        goldHallObj.transform.FindChild("Sigo").gameObject.SetActive(true);

                        if (GameConfig.contolType == (int)GameConfig.ControlType.TOUCH)
                        {//按鈕直接挖	
                            dig();
                        }
                    }
                    else
                    {//其他玩家
                        dig();
                        return true;
                    }
                    // Stops at the first match in list order, not at the nearest hall.
                    break;
                }
            }
            // No hall in range resets the state to 0, which for a joystick player shows the Attack
            // button again.
            if (!action)
            {
                //没有找到金矿清空
                PlayerState = 0;
                curGoldHall = null;
            }
        }
        return false;
    }


    /// <summary>
    /// 检测是否可以捡起金块
    /// </summary>
    public bool checkGoldDrop()
    {
        ArrayList needRemoveArr = new ArrayList();
        foreach (GameObject goldObj in GameContoller.goldArr)
        {
            if (goldObj.gameObject.GetComponent<GoldDropController>().IsChecking)
            {
                continue;
            }
            float distance = Vector3.Distance(goldObj.transform.position, transform.position);//到金矿最近距离
            if (distance < goldCheckDistance)
            {
                goldObj.gameObject.GetComponent<GoldDropController>().IsChecking = true;
                needRemoveArr.Add(goldObj);

            }
        }

        if (needRemoveArr.Count == 0)
        {
            return false;
        }

        foreach (GameObject goldObj in needRemoveArr)
        {
            GameContoller.goldArr.Remove(goldObj);
            GameObject.Destroy(goldObj);
            GoldCount += 1;
        }
        if (isSelf)
        {
            getGoldNotice();
        }
        needRemoveArr.Clear();
        return true;
    }

    /// <summary>
    /// 执行挖矿
    /// </summary>
    public void dig()
    {
        // Needs a claimed hall and no action in progress. A local player's agent path is cleared
        // so it stops walking toward a clicked point while digging.
        if (curGoldHall != null && !isActing())
        {
            IsDigging = true;
            if (isSelf && agent.isActiveAndEnabled)
            {
                agent.ResetPath();
            }
        }
    }

    /// <summary>
    /// 攻击 
    /// </summary>
    public void attack(Vector2 dir = new Vector2())
    {
        // Needs to be idle, alive and holding gold. The agent is stopped and the gold is shown in
        // hand before the attack animation starts. A non-zero 2D direction maps x to world x and y
        // to world z, and the body turns to face it at its own height.
        if (!isActing() && goldCount > 0 && !isDead)
        {
            agent.Stop();
            gotoState(1);
            IsAttacking = true;
            if (dir != Vector2.zero)
                transform.LookAt(new Vector3(transform.position.x + dir.x, transform.position.y, transform.position.z + dir.y));
        }
        // The out-of-gold notice appears only for the local player, and only when it is idle with
        // zero gold.
        if (isSelf && !IsAttacking && !IsDigging && goldCount == 0)
        {
            Tool.redNotice("没有金块了,去挖!!", 2f, true);
        }
        return;
    }

    /// <summary>
    /// Shows the hoe again and ends the attack; the attack flag itself clears 0.1 seconds later.
    /// </summary>
    public void attackEnd()
    {
        gotoState(0);
        IsAttacking = false;
    }

    /// <summary>
    /// 发射
    /// </summary>
    public void doShoot()
    {
        // Returns without throwing when there is less gold than pieces per throw. Otherwise it
        // throws MuchBullet pieces but deducts only one gold.
        if (GoldCount < MuchBullet)
        {
            return;
        }

        ArrayList thrownBullets = new ArrayList();

        for (int i = MuchBullet, j = 0; j < i; j++)
        {
            //创建一枚子弹
            GameObject bullet = Instantiate(Resources.Load("Gold"), shootPoint.transform.position, transform.rotation) as GameObject;
            thrownBullets.Add(bullet);
            bullet.transform.localPosition = transform.position + new Vector3(0, 1.8f, 0);
            //加载到场景中
            GameContoller.bulletArr.Add(bullet);

            // Each new piece ignores collisions with every piece already thrown this call, and
            // with the thrower's capsule, so the spread is not knocked apart at launch.
            foreach (GameObject thrownBullet in thrownBullets)
            {
                //消除角色碰撞
                Physics.IgnoreCollision(thrownBullet.GetComponent<SphereCollider>(), bullet.GetComponent<SphereCollider>());
            }
            Physics.IgnoreCollision(gameObject.GetComponent<CapsuleCollider>(), bullet.GetComponent<SphereCollider>());
            bullet.GetComponent<BulletController>().HitPlayer = this.gameObject;

            //设置出射角度
            shootPoint.rotation = transform.rotation;

            // Each piece is tilted 20 degrees upward. Its yaw is computed with integer division
            // truncating toward zero, so odd counts fan out symmetrically. For three pieces, j = 0
            // gives -1/2 = 0, j = 1 gives 2/2 = 1, and j = 2 gives -3/2 = -1, so the yaws are 0,
            // +shootAnger and -shootAnger.
            if (i % 2 != 0)
            { //奇数
                shootPoint.transform.Rotate(-20, -(j % 2 != 0 ? -1 : 1) * (j + 1) / 2 * shootAnger, 0);
            }
            else
            {

                // Even counts use the same pattern, shifted by an extra -5 degrees of yaw.
                shootPoint.transform.Rotate(-20, -5 + -(j % 2 != 0 ? -1 : 1) * (j + 1) / 2 * shootAnger, 0);

            }
            //子弹施加力
            float forcevalue;

            if (buffManager.QiangLiTime > 0)
            {
                forcevalue = GameConst.INIT_THROW_FOCE * 1.2f;
            }
            else
            {
                forcevalue = GameConst.INIT_THROW_FOCE;
            }
            // The force is INIT_THROW_FOCE, times 1.2 while the power buff has charges, times (1 +
            // weaponRate), applied along the rotated shoot point's forward.
            bullet.GetComponent<Rigidbody>().AddForce(shootPoint.transform.forward * forcevalue * (1 + weaponRate));
        }
        GoldCount -= 1;

        // Each throw schedules one new gold hall 1.5 seconds later through createHall.
        Invoke("createHall", 1.5f);


        thrownBullets.Clear();

        // Both held objects stay hidden until attackEnd shows the hoe 0.15 seconds later. The
        // power buff loses one charge per throw, not per piece.
        gotoState(-1);
        if (buffManager.QiangLiTime > 0)
        {
            buffManager.QiangLiTime -= 1;
        }

        Invoke("attackEnd", 0.15f);
    }

    private void createHall()
    {
        gameController.createGoldHall(1);
    }
    /// <summary>
    /// Spawns the map-specific dig effect "MapItem/&lt;map&gt;_DigFire" at the claimed hall. The
    /// stopDig call that follows awards gold only when that effect was spawned.
    /// </summary>
    public void playDigEffect()
    {
        bool digged = false;
        if (curGoldHall != null && gameObject != null)
        {
            //挖掘时生成特效
            GameObject digEffecttObj = Resources.Load("MapItem/" + GameConfig.mapName + "_DigFire") as GameObject;
            GameObject digg = Instantiate(digEffecttObj, curGoldHall.transform.position, transform.rotation) as GameObject;
            digged = true;
        }
        StartCoroutine(stopDig(0.1f, digged));
    }

    /// <summary>
    /// Ends the dig after the delay. It reads curGoldHall when it resumes, not when it was started.
    /// On a completed dig the hall is removed from the shared list and destroyed, one gold is
    /// added, and the controller is asked to spawn a replacement hall.
    /// </summary>
    public IEnumerator stopDig(float lenght, bool isdigged)
    {
        yield return new WaitForSeconds(lenght);
        IsDigging = false;
        if (isdigged)
        {
            GameContoller.goldHallArr.Remove(curGoldHall);
            Destroy(curGoldHall);
            curGoldHall = null;
            GoldCount += 1;
            if (isSelf)
            {
                getGoldNotice();
            }
            gameController.creatGoldHallAfterDig();
        }
    }

    /// <summary>
    /// 死亡
    /// </summary>
    /// <returns></returns>
    public IEnumerator goDead(PlayerController hitPlayerController = null)
    {
        int totalPointDead = TotalPoint;
        if (IsAttacking)
        {
            // Writes the field directly rather than the IsAttacking setter, so the flag clears at
            // once without the delayed reset.
            isAttacking = false;
            animator.SetInteger("Attack", 0);
        }
        if (IsDigging)
        {
            IsDigging = false;
            curGoldHall.GetComponent<GoldHallController>().IsDigging = false;
            curGoldHall = null;
            animator.SetInteger("Dig", 0);
        }
        animator.SetBool("isDead", true);
        //播放死亡眩晕效果
        GameObject hitDead = null;
        // The effect depends on who is involved. The local player dying, or another player killed
        // by a non-local player, uses HitToDead. Another player killed by the local player uses
        // HitOtherDeadByMe.
        if (isSelf)
        {
            hitDead = Resources.Load("Effect/HitToDead") as GameObject;
        }
        else if (!isSelf && hitPlayerController.isSelf)
        {
            hitDead = Resources.Load("Effect/HitOtherDeadByMe") as GameObject;
        }
        else if (!isSelf && !hitPlayerController.isSelf)
        {
            hitDead = Resources.Load("Effect/HitToDead") as GameObject;
        }
        GameObject hitDeadEffect = Instantiate(hitDead, transform) as GameObject;
        hitDeadEffect.transform.localPosition = Vector3.zero;

        GetComponent<Rigidbody>().velocity = Vector3.zero;
        isDead = true;
        //爆出所有金块
        GameObject goldExp = Resources.Load("MapItem/" + GameConfig.mapName + "_Gold Drop") as GameObject;
        // Each drop lands at a random point in an 8 by 8 square centred on the player. Points off
        // the walkable area are retried, so exactly one drop is spawned per gold carried.
        while (GoldCount > 0)
        {
            Vector3 pos = new Vector3(UnityEngine.Random.Range(-deadGoldDistance, deadGoldDistance), 0, UnityEngine.Random.Range(-deadGoldDistance, deadGoldDistance)) + transform.position;
            if (GameContoller.IsInWalkable(pos))
            {
                GameObject gold = Instantiate(goldExp, pos, transform.rotation) as GameObject;
                gold.gameObject.AddComponent<GoldDropController>();
                GameContoller.goldArr.Add(gold);
                GoldCount -= 1;
            }
        }
        //清空KillCount
        // This is an integer percentage that rounds down. With DEAD_REDUCE_KILL at 50, 7 kills
        // become 3.
        KillCount = KillCount * GameConst.DEAD_REDUCE_KILL / 100;

        //去除AI寻路
        agent.enabled = false;

        //去除碰撞
        GetComponent<CapsuleCollider>().enabled = false;


        //清除BUFFER
        buffManager.setBufferManager(false);

        // The local player's relive panel is removed and added again, so only one exists, and its
        // dead coroutine receives the killer and the score. Other players come back through relive
        // after 5 seconds.
        if (isSelf)
        {
            //弹出复活Panel
            PopupManager.removeWindow(Assets.Scripts.manager.PopupWindowName.RELIVE_PANEL);
            GameObject go = PopupManager.addWindow(PopupWindowName.RELIVE_PANEL);
            StartCoroutine(go.GetComponent<ReliveController>().dead(this, hitPlayerController, totalPointDead));
        }
        else
        {
            Invoke("relive", 5f);//代码没有控制销毁玩家,所以代码控制5S复活死去的玩家
        }

        //清空挖矿信息
        if (curGoldHall != null)
        {
            curGoldHall.GetComponent<GoldHallController>().IsDigging = false;
        }


        //拖尾效果
        activateTrails(false);

        yield return null;
    }

    /// <summary>
    /// 死亡
    /// </summary>
    /// <returns></returns>
    public void goDeadWay(GameObject hitPlayer)
    {
        PlayerController killer = hitPlayer.GetComponent<PlayerController>();
        killer.KillCount += 1;
        if (GoldCount < 5)
        {
            StartCoroutine(goDead(killer));
            if (killer.isSelf)
            {
                //和服务的通信
                ReqKill reqKill = new ReqKill();
                NetManager.clientSocket.WriteSend(reqKill);
                //发送攻击者和被攻击者对应关系
                ReqAttack reqAttack = new ReqAttack();
                NetManager.clientSocket.WriteSend(reqAttack);

            }
            else if (isSelf)
            {
                //和服务的通信
                ReqDie reqDie = new ReqDie();
                NetManager.clientSocket.WriteSend(reqDie);
                //发送攻击者和被攻击者对应关系
                ReqUnderAttack reqUnderAttack = new ReqUnderAttack();
                NetManager.clientSocket.WriteSend(reqUnderAttack);

            }
        }
        else
        {

            if (killer.isSelf)
            {
                //发送攻击者和被攻击者对应关系
                ReqAttack reqAttack = new ReqAttack();
                NetManager.clientSocket.WriteSend(reqAttack);

            }
            else if (isSelf)
            {

                //发送攻击者和被攻击者对应关系
                ReqUnderAttack reqUnderAttack = new ReqUnderAttack();
                NetManager.clientSocket.WriteSend(reqUnderAttack);

            }

            //受击行为
            //是否受击者终止动作
            if (IsAttacking)
            {
                isAttacking = false;
                animator.SetInteger("Attack", 0);
                gotoState(0);
            }
            // Interrupting a dig releases the hall's claim so other players can take it.
            if (IsDigging)
            {
                IsDigging = false;
                curGoldHall.GetComponent<GoldHallController>().IsDigging = false;
                curGoldHall = null;
                animator.SetInteger("Dig", 0);
            }
            //播出眩晕效果
            IsHurting = true;
            GameObject hitLost = null;
            if (isSelf)
            {
                hitLost = Resources.Load("Effect/HitLostGoldSelf") as GameObject;
            }
            else if (!isSelf && killer.isSelf)
            {
                hitLost = Resources.Load("Effect/HitLostGoldByMe") as GameObject;
            }
            else if (!isSelf && !killer.isSelf)
            {
                hitLost = Resources.Load("Effect/HitLostGold") as GameObject;
            }
            GameObject hitLostEffect = Instantiate(hitLost, transform) as GameObject;
            hitLostEffect.transform.localPosition = Vector3.zero;
            //本地爆金
            GameObject goldExp = Resources.Load("MapItem/" + GameConfig.mapName + "_Gold Drop") as GameObject;
            // Dropping happens one piece at a time through GoldCount, so the bag, speed and score
            // follow each loss.
            int hitGold = 5;
            while (hitGold > 0)
            {
                Vector3 pos = new Vector3(UnityEngine.Random.Range(-deadGoldDistance, deadGoldDistance), 0, UnityEngine.Random.Range(-deadGoldDistance, deadGoldDistance)) + transform.position;
                if (GameContoller.IsInWalkable(pos))
                {
                    GameObject gold = Instantiate(goldExp, pos, transform.rotation) as GameObject;
                    gold.gameObject.AddComponent<GoldDropController>();
                    GameContoller.goldArr.Add(gold);
                    GoldCount -= 1;
                    hitGold--;
                }

            }
        }

    }

    /// <summary>
    /// Interrupts attacking and digging, then drops half the gold rounded down, so 7 gold drops 3
    /// and keeps 4. It uses the plain "Gold Drop" prefab rather than the map-specific one, and it
    /// does not kill.
    /// </summary>
    public void huDunDead()
    {
        if (IsAttacking)
        {
            isAttacking = false;
            animator.SetInteger("Attack", 0);

        }
        if (IsDigging)
        {
            IsDigging = false;
            curGoldHall.GetComponent<GoldHallController>().IsDigging = false;
            curGoldHall = null;
            animator.SetInteger("Dig", 0);
        }
        //爆出金块
        GameObject goldExp = Resources.Load("Gold Drop") as GameObject;
        int needGold = GoldCount / 2;
        while (needGold > 0)
        {
            Vector3 pos = new Vector3(UnityEngine.Random.Range(-deadGoldDistance, deadGoldDistance), 0, UnityEngine.Random.Range(-deadGoldDistance, deadGoldDistance)) + transform.position;
            if (GameContoller.IsInWalkable(pos))
            {
                GameObject gold = Instantiate(goldExp, pos, transform.rotation) as GameObject;
                gold.gameObject.AddComponent<GoldDropController>();
                GameContoller.goldArr.Add(gold);
                GoldCount -= 1;
                needGold--;

            }
        }

    }


    /// <summary>
    /// 复活
    /// </summary>
    /// <returns></returns>
    public void relive()
    {
        CancelInvoke();
        //打开AI寻路
        agent.enabled = true;
        isDead = false;
        isAttacking = false;
        animator.Play("Idle", -1, 0f);
        //设置无敌
        buffManager.setWudi();
        gameObject.transform.position = GameContoller.getWalkablePos();
        //拖尾效果
        activateTrails(true);

        //添加碰撞
        GetComponent<CapsuleCollider>().enabled = true;
        gotoState(0);
    }

    /// <summary>
    /// Cancels pending scheduled calls and halts movement. The agent is stopped only when enabled,
    /// since goDead disables it for dead players.
    /// </summary>
    public void gameOver()
    {
        CancelInvoke();
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        if (agent.enabled)
        {
            agent.Stop();
        }

    }
    /// <summary>
    /// Messages fire only on exact counts of 5, 10, 15, 20, 25 and 30. Any other count calls the
    /// notice with empty text and false as its last argument.
    /// </summary>
    private void getGoldNotice()
    {
        if (goldCount == 5)
        {
            Tool.greenNotice("Good!", 1.3f, true);

        }
        else if (goldCount == 10)
        {
            Tool.greenNotice("Awesome!!", 1.3f, true);
        }
        else if (goldCount == 15)
        {
            Tool.greenNotice("Perfect!!", 1.3f, true);
        }
        else if (goldCount == 20)
        {
            Tool.greenNotice("Superman!!!", 1.3f, true);
        }
        else if (goldCount == 25)
        {
            Tool.greenNotice("Oh My Lady Gaga!!!!", 1.3f, true);
        }
        else if (goldCount == 30)
        {
            Tool.greenNotice("I'm Trump, I'm rich.", 1.3f, true);
        }
        else
        {
            Tool.greenNotice(string.Empty, 1.3f, false);

        }
    }

    void OnCollisionEnter(Collision collisionInfo)
    {
    }

    /// <summary>
    /// //AI控制玩家运动
    /// </summary>
    /// <param name="pos">目标点</param>
    public void agentTarget(Vector3 pos, GameObject clickGoldHall)
    {
        isForceStop = false;
        agent.SetDestination(pos);
        agent.Resume();
        curClickGoldHall = clickGoldHall;
    }


    private void setCharacter(int i)
    {
        animator = GetComponentInChildren<Animator>();
    }

    //拖尾效果
    public void activateTrails(bool state)
    {
    }
}
