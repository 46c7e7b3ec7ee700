/*
 * Runs a player's temporary power-ups. When the energy value reaches a multiple of five, a buff id
 * is drawn. The local player then sees a texture-scrolling reveal on the BuffCanvs UI before the
 * buff is applied, while remote players get it at once. Applying a buff destroys earlier effect
 * objects under the child "Buff" and spawns the matching prefab. Ids 0 and 3 then set a shot
 * count, and ids 1, 2 and 4 start a one-second countdown that clears a flag. The flag setters hide
 * the UI and clear effects when a buff ends. Start must run first, because every path uses the
 * references it caches.
 */
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.tool;
using UnityEngine.UI;
public class BuffManagerController : MonoBehaviour
{
    /// <summary>
    /// Its isSelf flag decides whether any buff UI is touched, so remote players change state only.
    /// </summary>
    PlayerController playerController;
    GameObject buffCanvas;
    Text buffNumText;
    /// <summary>
    /// Ticks of playUV since the current reveal began, compared against uvCount.
    /// </summary>
    int uvCurrentCount = 0;
    private Material matUV;
    private Animation animatinBuff;

    private GameObject BuffJiaSuPre;
    private GameObject BuffWuDiPre;
    private GameObject BuffHuDunPre;
    private GameObject BuffSanDanPre;
    private GameObject BuffQiangLiPre;

    /// <summary>
    /// 30 ticks at 0.03 s each make a reveal of about 0.9 s.
    /// </summary>
    private int uvCount = 30;
    /// <summary>
    /// Stays -1 until a buff is drawn or forced; values 0 to 4 select the shotgun, accelerate,
    /// invincible, strengthen and shield prefabs in updataBuff.
    /// </summary>
    private int curBuffId = -1;


    //------------------新的buff系统--------    
    //能量值
    int energyLevel = 0;
    //buff的种类总数
    int totalBuffLength = 5;
    //获取的buff加速道具数量
    int muchBullet = 0;
    //强力射击剩余次数
    int qiangLiTime = 0;


    private bool isJiaSu = false;
    private bool isWuDi = false;
    private bool isHuDun = false;
    /// <summary>
    /// Seconds left on a timed buff; timeReduce counts it down and the label shows it.
    /// </summary>
    int timeOutConut = 0;





    // Use this for initialization
    void Start()
    {
        this.playerController = this.GetComponent<PlayerController>();
        this.buffCanvas = GameObject.Find("EasyTouchControlsCanvas/BuffCanvs");
        this.buffNumText = GameObject.Find("EasyTouchControlsCanvas/BuffCanvs/BuffTime").GetComponent<Text>();

        // Resources.Load needs these paths under a Resources folder; the "as GameObject" cast
        // gives null if the asset is missing.
        this.BuffJiaSuPre = Resources.Load("Effect/Buff_Accelerate")as GameObject;
        this.BuffWuDiPre = Resources.Load("Effect/Buff_Invincible") as GameObject;
        this.BuffHuDunPre = Resources.Load("Effect/Buff_Shield") as GameObject;
        this.BuffSanDanPre = Resources.Load("Effect/Buff_Shotgun") as GameObject;
        this.BuffQiangLiPre = Resources.Load("Effect/Buff_Strengthen") as GameObject;
        // Hides the UI for the local player and clears energy and effects, so each player starts
        // with no buff.
        this.setBufferManager(false);

    }
    // Update is called once per frame
    void Update()
    {
        
    }


	//设置用能量管理buff的变量
	public int EnergyLevel
	{
		get {
			return energyLevel;
		}
		// The check runs on every assignment, so reaching 5, 10 or 15 each starts a new draw.
		set {
            //对buff的能量 重新赋值时，会进行的操作
			this.energyLevel = value;
            //如果能量为buff的种类数的整数部分时，开始获取buff
            if (energyLevel % totalBuffLength == 0)
            {

                //进行超级武器选取odd
                this.curBuffId = Tool.quzhongRandom(GameConst.BUFF_QUANZHONG_ARR);

                //只对本地玩家进行超级武器UI操作
                if(this.playerController.isSelf )  
                {
                    //移除后面的step2操作（假如有的话）
                    CancelInvoke();


					setBufferManager(true);
					//开始buffUV操作
					uvCurrentCount = 0;
	
					matUV = GameObject.Find ("EasyTouchControlsCanvas/BuffCanvs/Buff").GetComponent<Image> ().material;
					// Each id owns a fifth of the texture height; for example, id 3 starts the
					// strip at offset 0.6.
					matUV.mainTextureOffset = new Vector2 (0, this.curBuffId * 1f / totalBuffLength);
					// playUV runs every 0.03 s, starting 0.03 s from now, until it cancels itself.
					InvokeRepeating ("playUV", 0.03f, 0.03f);

					// The count label stays hidden during the reveal; updataTimeLabel turns it
					// back on.
					buffNumText.enabled = false;
	
	
					//设置display
					this.animatinBuff = this.buffCanvas.GetComponent<Animation> ();
					// Scale is reset to 1 here, and the BuffScale animation plays only after the
					// reveal ends.
					buffCanvas.transform.localScale = new Vector3 (1, 1, 1);


				}else{
                    //非本地玩家立即执行buff获的
                    updataBuff();
                }
			}


		}

    }




    //播放uv动画
    private void playUV()
    {
        this.uvCurrentCount++;
        if (this.uvCurrentCount <= this.uvCount)
        { 
            float value = 0.1f;
            // 30 ticks add 3.0 in total, a whole number of texture heights, so with a repeating
            // texture the strip stops on the row it started from, such as 0.6 for id 3.
            matUV.mainTextureOffset = new Vector2(0,value) + matUV.mainTextureOffset;
        }
        else
        { //当播放完之后停止播放，其间可以添加动画
            // Stops the reveal, along with any other pending invoke on this component.
            CancelInvoke();

			if(this.playerController.isSelf){
				
				// Energy is reset only once the reveal is done.
				this.clearEneryLevel();
				animatinBuff.Play ("BuffScale");
			
				//step2：给予玩家道具
				updataBuff();
			}


        }

    }


    //清除战场效果
    private void clearBuffEffect()
    {
        // Destroy takes effect at the end of the frame, so childCount does not shrink during the
        // loop and every child is reached.
        Transform trans = this.transform.FindChild("Buff");
        for (int i = 0; i < trans.childCount;i++)
        {
            Destroy(trans.GetChild(i).gameObject);
        }

        // Counters and flags are written through their fields, so the property setters and their
        // UI side effects do not run.
        muchBullet = 0;
        isJiaSu = false;
        isWuDi = false;
        isHuDun = false;
        qiangLiTime = 0;



    }

    /// <summary>
    /// buff之无敌，由于buff特殊叠加，需要顺利，会造成网络错误
    /// </summary>
    public void setWudi() {



        // Forces the invincible id with no draw and no scrolling reveal, and the animation plays
        // at once.
        this.curBuffId = 2;//无敌buff

        //只对本地玩家进行超级武器UI操作
        if (this.playerController.isSelf)
        {
	        //移除后面的step2操作（假如有的话）
	        CancelInvoke();

			// Passing true only shows the UI; it does not cancel invokes or clear effects.
			setBufferManager(true);
			//开始buffUV操作
			matUV = GameObject.Find ("EasyTouchControlsCanvas/BuffCanvs/Buff").GetComponent<Image> ().material;
			matUV.mainTextureOffset = new Vector2 (0, this.curBuffId * 1f / totalBuffLength);

			//设置display

			this.animatinBuff = this.buffCanvas.GetComponent<Animation> ();
			buffCanvas.transform.localScale = new Vector3 (1, 1, 1);
			animatinBuff.Play ("BuffScale");


		}

        GameObject buffObj = null;
        Transform trans = this.transform.FindChild("Buff");
        // Earlier effects are removed first, so only the new invincibility effect stays under
        // "Buff".
        clearBuffEffect();
        buffObj = GameObject.Instantiate(BuffWuDiPre, trans) as GameObject;

        IsWuDi = true;
        // Invincibility set this way lasts 2 seconds, not GameConst.BUFF_WUDI_TIME as in
        // updataBuff.
        this.timeOutConut = 2;
        this.startTime(0);
        buffObj.transform.localPosition = new Vector3(0,0,0);

    }


	//buff生效成功
	private void updataBuff(){

        GameObject buffObj = null;
        Transform trans = this.transform.FindChild("Buff");

        clearBuffEffect();

		// Ids 0 and 3 are count-based and put their count on the label. Ids 1, 2 and 4 are timed
		// and start the countdown.
		switch (curBuffId) {
		case 0:
				this.muchBullet = GameConst.BULLET_BUFF_COUNT;
				updataTimeLabel(this.muchBullet.ToString());
            buffObj = GameObject.Instantiate(BuffSanDanPre, trans) as GameObject;
			break;
		case 1:
                buffObj = GameObject.Instantiate(BuffJiaSuPre, trans) as GameObject;

                IsJiaSu = true;
                this.timeOutConut = GameConst.BUFF_JIASU_TIME;
                this.startTime(0);
			break;
		case 2:
                buffObj = GameObject.Instantiate(BuffWuDiPre, trans) as GameObject;

                IsWuDi = true;
                this.timeOutConut = GameConst.BUFF_WUDI_TIME;
                this.startTime(0);
			break;
		case 3:
				// The QiangLiTime setter is where a count of 0 hides the UI and removes the
				// effect.
				this.qiangLiTime = GameConst.BUFF_QIANGLI_TIME;
				updataTimeLabel(this.qiangLiTime.ToString());
                buffObj = GameObject.Instantiate(BuffQiangLiPre, trans) as GameObject;
			break;
		case 4:
                buffObj = GameObject.Instantiate(BuffHuDunPre, trans) as GameObject;

                IsHuDun = true;
                this.timeOutConut = GameConst.BUFF_HUDUN_TIME;
                this.startTime(0);
			break;
		default:
			break;
		}
        // Every spawned effect sits at the origin of the "Buff" child.
        buffObj.transform.localPosition = new Vector3(0,0,0);


    }


    /// <summary>
    /// 更新时间显示，只对本地玩家进行
    /// </summary>
    /// <param name="time"></param>
    void updataTimeLabel(string time) {
        // Remote players have no label, so only the local player's text changes.
        if (this.playerController.isSelf) {
        buffNumText.enabled = true ;
            buffNumText.text = time.ToString();
        }
    }

    /// <summary>
    /// 开始减时
    /// </summary>
    /// <param name="timeOut"></param>
    private void startTime(int timeOut = 0) {
        // Callers set timeOutConut before calling, because both the label and timeReduce read it.
        updataTimeLabel(this.timeOutConut.ToString());
        // The label shows the start value at once. With 2 it shows 2, then 1 after a second, and
        // the buff ends at two seconds. A countdown still running from an earlier buff is stopped.
        CancelInvoke("timeReduce");
        InvokeRepeating("timeReduce", 1f, 1f);

    }

    /// <summary>
    /// For example, starting from 10 the label reads 10, 9 down to 1, and the tenth tick reaches 0.
    /// </summary>
    void timeReduce() {
        this.timeOutConut-- ;
        if (this.timeOutConut > 0)
        {
            updataTimeLabel(this.timeOutConut.ToString());
        }
        else {
            // Once the count reaches 0, the timed buff's flag is cleared through its setter, which
            // hides the UI and destroys the effects. Cases 0 and 3 have no timer.
            CancelInvoke("timeReduce");
            switch (curBuffId)
            {
                case 0:
                    break;
                case 1:
                    this.IsJiaSu = false;
                    break;
                case 2:
                    this.IsWuDi = false;
                    break;
                case 3:
                    break;
                case 4:
                    this.IsHuDun = false;
                    break;
                default:
                    break;
            }
        }

    }


    /// <summary>
    /// 护盾 时间未结束就被击中的时候
    /// </summary>
    public void hundunEnd() {
        // Stopping the countdown first keeps timeReduce from firing later for a shield that is
        // already gone, so a shield absorbs a single hit.
        CancelInvoke("timeReduce");
        IsHuDun = false;
    }


    //清除能量
    private void clearEneryLevel()
    {
        this.energyLevel = 0;
    }



	//设置buffManager是否可见
	public void setBufferManager(bool state){
		if (this.playerController.isSelf) {
			this.setVisibleBuffer (state);
		}
		// Turning the manager off cancels invokes and clears energy and effects for every player,
		// not only the local one.
		if (state == false) {
			CancelInvoke ();
			clearEneryLevel ();
			clearBuffEffect ();

		}
	}
		
	private void setVisibleBuffer(bool state)
	{
        
	// After GameContoller.isGameover is set, the buff UI stays as it was.
	if(this.playerController.isSelf  && !GameContoller.isGameover) 
		{
                buffCanvas.transform.Find("BuffBack").gameObject.SetActive(state);
                buffCanvas.transform.Find("Buff").gameObject.SetActive(state);
                buffCanvas.transform.Find("BuffTime").gameObject.SetActive(state);
		}
	}




























	///////全局buff变量的set操作


    public int QiangLiTime
    {
        get
        {
            return qiangLiTime;
        }

        set
        {
            // Set from outside this class; any value other than 0 only refreshes the label.
            qiangLiTime = value;

            //当次数为０时，buff消除
            if (qiangLiTime == 0)
            {
                this.setVisibleBuffer(false);

                //清除战场的buff效果
                this.clearBuffEffect();
            }
            else
            {
                this.updataTimeLabel(qiangLiTime.ToString());

            }

        }

    }
    //如果设置为False，隐藏UI 清楚效果
    public bool IsJiaSu
    {
        get
        {
            return isJiaSu;
        }

        set
        {
            // clearBuffEffect resets every flag and count, so ending one buff ends all effect
            // state.
            isJiaSu = value;
            if (!value)
            {
                this.setVisibleBuffer(false);

                this.clearBuffEffect();
            }

        }

    }

    public bool IsWuDi
    {
        get
        {
            return isWuDi;
        }

        set
        {
            isWuDi = value;
            if (!value)
            {
                this.setVisibleBuffer(false);

                this.clearBuffEffect();
            }

        }

    }

    public bool IsHuDun
    {
        get
        {
            return isHuDun;
        }

        set
        {
            isHuDun = value;
            if (!value)
            {
                this.setVisibleBuffer(false);

                this.clearBuffEffect();
            }

        }

    }




}
