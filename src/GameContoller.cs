/*
 * Runs one timed match scene. Start spawns the local dwarf, the AI dwarfs and the gold halls at
 * random walkable points, then a one-second repeating timer counts down, triggers buff and talk
 * events, and at zero freezes play and builds the result screen. Players, gold, gold halls and
 * bullets are tracked in static lists that outlive a scene load; Start empties the gold and player
 * lists, and btnBackHandler empties all four. sortPlayer's ranking drives the scoreboard, the
 * crown, the result table, the season points and the server report. In touch mode, input read in
 * FixedUpdate turns a drag into an attack and a tap into a move or dig order.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using Assets.Scripts;
using DataBase;
using Vectrosity;
using Assets.Scripts.manager;
using Assets.Scripts.tool;
using com.obrerio.miner.pbm;

public class GameContoller : MonoBehaviour {
	/// <summary>
	/// Set true on the first Update, after Start has spawned everyone. Until then sortPlayer
	/// returns an empty list and updateGarade does nothing.
	/// </summary>
	public static bool inited=false;

	public static int totalGold=0;
	public static int historyMostTotalPoint=0;
	/// <summary>
	/// Set in showResult to the bonus on the local player's row, which is BONUS_ARRAY_LOCK at that
	/// player's rank minus one.
	/// </summary>
	public static int rewardGold;
	private GameObject playerPre;
	/// <summary>
	/// These lists are static, so their contents survive past this scene; btnBackHandler destroys
	/// each listed object and clears all four lists.
	/// </summary>
	public static ArrayList goldArr=new ArrayList();
	public static ArrayList goldHallArr=new ArrayList();
	public static ArrayList playerArr=new ArrayList();
	public static ArrayList bulletArr=new ArrayList();
	/** 主控制角色 */
	private GameObject myPlayer;
	private GameObject gameGrade;
	/// <summary>
	/// Incremented once for each AI dwarf and once for each gold hall created.
	/// </summary>
	private int playerIndex=0;
	/// <summary>
	/// Seconds of real time over which frames are counted before the FPS value is recomputed.
	/// </summary>
	public float f_UpdateInterval = 0.5f;
	private float f_LastInterval;
	private int i_Frames = 0;
	public static bool isGameover=false;

	private GameObject resultCanvas;
	private GameObject resultSelf;
	private GameObject myCount;
	/// <summary>
	/// Seconds left in the match. It starts at FIGHT_TIME and timeReduce lowers it by one each
	/// second.
	/// </summary>
	private int timeLeft;
	private GameObject timeLab;
	/// <summary>
	/// Countdown for itemShow. It starts at the player count and drops by one on each 0.1 s tick.
	/// </summary>
	private int itemShowCount;
	private GameObject mousePoint;
	private GameObject talkPoint;
	private GameObject talkPre;
	/// <summary>
	/// Gold halls spawned so far, including the FIRST_GOLD_HALL batch from Start.
	/// creatGoldHallAfterDig stops adding halls at TOTAL_GOLD_HALL.
	/// </summary>
	private int goldHallCreated;
	/// <summary>
	/// Set by showNewRecord when the local score beats historyMostTotalPoint; showTotalPoint reads
	/// it to show the NewRecord badge.
	/// </summary>
	private bool isNewScore;
	private GameObject FPS;
	/// <summary>
	/// Ground-plane x,z of where a touch started and ended. touchCheck compares the two to tell a
	/// drag from a tap.
	/// </summary>
	private Vector2 begin_groundPos;
	private Vector2 end_groundPos;
	private Vector2 begin_line;
	private Vector2 end_line;
	/// <summary>
	/// While isFirst is still set (the first Update clears it), Awake sets the frame rate and adds
	/// animation events to the dwarf prefab's clips. The throw clip calls shoot at 0.35 s and the
	/// slam clip calls dig at 0.3 s. A clip that already carries events is left as it is. The back
	/// button listener is added on every Awake.
	/// </summary>
	void Awake() {
		if(isFirst) {
			Application.targetFrameRate = GameConst.INIT_FRAME_RATE;
			GameObject player=Resources.Load("DwarfController") as GameObject;
			RuntimeAnimatorController animatorContoller=player.GetComponentInChildren<Animator>().runtimeAnimatorController;
			AnimationClip[] clips = animatorContoller.animationClips;
			AnimationClip throwClip=null;
			AnimationClip digClip=null;
			foreach(AnimationClip c in clips) {
				if(c.name.Equals("Dwarf Throw")) {
					throwClip = c;
				}else if(c.name.Equals("Dwarf Slam")) {
					digClip = c;
				}
			}
			AnimationEvent e1=new AnimationEvent();
			e1.time=0.35f;
			e1.functionName="shoot";
			Debug.Log("throwClip.events.Length");
			if(throwClip.events.Length==0){
				throwClip.AddEvent(e1);
			}
			AnimationEvent e2=new AnimationEvent();
			e2.time=0.3f;
			e2.functionName="dig";
			if(digClip.events.Length==0){
				digClip.AddEvent(e2);
			}
		}
		GameObject.Find("EasyTouchControlsCanvas/BackBtn").GetComponent<Button>().onClick.AddListener(exitGame);
		
	}
	/// <summary>
	/// Shows an OK/Cancel alert warning that rewards are lost. OK tears the match down through
	/// exitOk; Cancel only closes the alert.
	/// </summary>
	void exitGame() {
		AlertManager.add(AlertManager.AlertType.OKCancel, "中途退出将失去所有奖励!!!", "提示", exitOk, exitCancel);
	}
	void exitOk() {
		AlertManager.remove(AlertManager.AlertType.OKCancel);
		btnBackHandler(true);
	}
	void exitCancel() {
		AlertManager.remove(AlertManager.AlertType.OKCancel);
	}
	void Start () {
		Debug.Log("gamecontroller init");
		Tool.isLoading=false;
		PopupManager.removeWindow(PopupWindowName.LOADING_PANEL);
		isGameover=false;
		goldHallCreated=0;
		goPointPre=Resources.Load("GoPoint") as GameObject;
		digPointPre=Resources.Load("DigPoint") as GameObject;
		mousePoint=GameObject.Find("MousePoint");
		talkPoint=GameObject.Find("TalkPos");
		talkPre=Resources.Load("SceneUI/Talk") as GameObject;
		// These static lists may still hold entries from an earlier match, so they are emptied
		// before the local dwarf is added as the first player.
		goldArr.Clear();
		playerArr.Clear();
		createPlayer(GameConst.INIT_COMPUTER_AI);
		// This first batch counts toward the TOTAL_GOLD_HALL cap checked by creatGoldHallAfterDig.
		createGoldHall(GameConst.FIRST_GOLD_HALL);
		goldHallCreated+=GameConst.FIRST_GOLD_HALL;
		f_LastInterval = Time.realtimeSinceStartup;
		i_Frames=0;
		gameGrade=GameObject.Find("GradeTeam");
		myCount=GameObject.Find("MyCount");
		FPS=GameObject.Find("FPS");
		//硬控制
		if(GameConfig.contolType==(int)GameConfig.ControlType.TOUCH){
			GameObject joystick=GameObject.Find("EasyTouchControlsCanvas");
			joystick.transform.FindChild("New Joystick").gameObject.SetActive(false);
			joystick.transform.FindChild("Hide Joystick").gameObject.SetActive(false);
			joystick.transform.FindChild("AttackBtn").gameObject.SetActive(false);
			joystick.transform.FindChild("DigBtn").gameObject.SetActive(false);
		}
		
		myCount.transform.FindChild("IconGold/Num").GetComponent<Text>().text="×"+GameConst.TOTALPOINT_PERSENT_GOLD;
		myCount.transform.FindChild("IconKill/Num").GetComponent<Text>().text="×"+GameConst.TOTALPOINT_PERSENT_KILL;
		timeLeft=GameConst.FIGHT_TIME;
		timeLab=GameObject.Find("EasyTouchControlsCanvas").transform.FindChild("Time").gameObject;
		formatTime();
		timeLab.GetComponent<Text>().color=Color.white;
		// The first tick comes one second after Start, then one every second until timeReduce
		// cancels it at zero.
		InvokeRepeating("timeReduce",1,1);
		
	}
	/// <summary>
	/// Shows timeLeft as minutes:seconds and pads a one-digit seconds value with a zero. For
	/// example, 65 gives "1:05" and 130 gives "2:10".
	/// </summary>
	private void formatTime(){
		if(Mathf.Abs(timeLeft%60).ToString().Length==1){
			timeLab.GetComponent<Text>().text=timeLeft/60+":0"+timeLeft%60;
		}else{
			timeLab.GetComponent<Text>().text=timeLeft/60+":"+timeLeft%60;
		}
	}
	/// <summary>
	/// Each tick redraws the clock. From 10 seconds down, each tick also turns the clock red, shows
	/// a red notice and replays the clock animation.
	/// </summary>
	private void timeReduce(){
		timeLeft--;
		formatTime();
		if(timeLeft==60){
		}
		else if(timeLeft<=10){
			timeLab.GetComponent<Text>().color=GameConst.COLOR_RED;
			Tool.redNotice(" ",2f,true);
			GameObject.Find("Time").GetComponent<Animation>().Play();
		}
		
		// At zero every Invoke on this component is cancelled, which stops the countdown, and the
		// result sequence begins.
		if(timeLeft<=0){
			CancelInvoke();
			showSelfPoint();
		}else{
			// With a BUFF_REF_TIME of 30, for example, the buff point is moved back to the origin
			// and announced whenever the remaining time is divisible by 30.
			if(timeLeft%GameConst.BUFF_REF_TIME==0){
				GameObject.Find("BuffPoint").transform.position=new Vector3(0,0,0);
				Tool.picNotice("SceneUI/NoticeBuff",350f);
			}
			// Talk timing uses elapsed time, FIGHT_TIME minus timeLeft. A talk bubble appears
			// every TALK_REF_TIME seconds of play, but only while the local dwarf is alive and not
			// acting.
			if((GameConst.FIGHT_TIME-timeLeft)%GameConst.TALK_REF_TIME==0){
				if(!myPlayer.GetComponent<PlayerController>().isActing()&&!myPlayer.GetComponent<PlayerController>().isDead){
					GameObject.Instantiate(talkPre,talkPoint.transform.position,this.transform.rotation,talkPoint.transform);
				}
				
			}
		}
		
	}
	/// <summary>
	/// Ends play. Setting isGameover stops the work in Update and FixedUpdate, the touch canvas is
	/// hidden, the level music is muted and any open relive or exit prompt is closed. The result
	/// screen follows one second later.
	/// </summary>
	private void showSelfPoint(){
		GameObject.Find("ResultCanvas").GetComponent<Sound2D>().EffectSoundPlay();
		isNewScore=false;
		isGameover=true;
		GameObject.Find("EasyTouchControlsCanvas").SetActive(false);
		Invoke("showResult",1);
		GameObject.Find("LevelArt").gameObject.GetComponent<AudioSource>().mute=true;
		if(PopupManager.getWindow(PopupWindowName.RELIVE_PANEL)!=null){
			PopupManager.removeWindow(PopupWindowName.RELIVE_PANEL);
		}
		AlertManager.remove(AlertManager.AlertType.OKCancel);
		
	}

	/// <summary>
	/// Waits length seconds, then reveals the gold score line, plays its sound and animation, and
	/// fills in the score text and the count. showKillPoint and showTotalPoint below do the same
	/// for kills and for the total.
	/// </summary>
	IEnumerator showGoldPoint(float length,string goldPoint,int gold){
		yield return new WaitForSeconds(length);
		resultSelf.transform.FindChild("Score/GoldScore").gameObject.GetComponent<Text>().enabled=true;
		resultSelf.transform.FindChild("Score/GoldScore").gameObject.GetComponent<Sound2D>().EffectSoundPlay();
		resultSelf.transform.FindChild("Score/GoldScore").gameObject.GetComponent<Animation>().Play();
		resultSelf.transform.FindChild("Score/GoldScore").gameObject.GetComponent<Text>().text=goldPoint;
		resultSelf.transform.FindChild("Score/GoldCount").gameObject.GetComponent<Text>().text=gold.ToString();
	}
	IEnumerator showKillPoint(float length,string KillPoint,int kill){
		yield return new WaitForSeconds(length);
		resultSelf.transform.FindChild("Score/KillScore").gameObject.GetComponent<Text>().enabled=true;
		resultSelf.transform.FindChild("Score/KillScore").gameObject.GetComponent<Sound2D>().EffectSoundPlay();
		resultSelf.transform.FindChild("Score/KillScore").gameObject.GetComponent<Animation>().Play();
		resultSelf.transform.FindChild("Score/KillScore").gameObject.GetComponent<Text>().text=KillPoint;
		resultSelf.transform.FindChild("Score/KillCount").gameObject.GetComponent<Text>().text=kill.ToString();
	}
	IEnumerator showTotalPoint(float length,string totalPoint){
		yield return new WaitForSeconds(length);
		resultSelf.transform.FindChild("Score/TotleScore").gameObject.GetComponent<Text>().enabled=true;
		resultSelf.transform.FindChild("Score/TotleScore").gameObject.GetComponent<Sound2D>().EffectSoundPlay();
		resultSelf.transform.FindChild("Score/TotleScore").gameObject.GetComponent<Animation>().Play();
		resultSelf.transform.FindChild("Score/TotleScore").gameObject.GetComponent<Text>().text=totalPoint;
		// isNewScore is set only by showNewRecord, so the badge shows only if that check ran
		// first.
		if(isNewScore){
			resultSelf.transform.FindChild("NewRecord").gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Fills the result table from sortPlayer's ascending list. Entry i goes to row
	/// ResultGrade(Count-i), so with 10 players the lowest scorer fills ResultGrade10 and the top
	/// scorer fills ResultGrade1. Rows start hidden and itemShow reveals them. The server report,
	/// the season points and the rank bar follow.
	/// </summary>
	private void showResult(){
		resultCanvas=GameObject.Find("ResultCanvas").transform.Find("Result").gameObject;
		resultCanvas.SetActive(true);
		resultCanvas.transform.Find("PlayerShowModel").GetComponent<MoveMan>().playJiesuanAnimator(getGrade(myPlayer));
		resultCanvas.transform.FindChild("HistoryText").gameObject.GetComponent<Text>().text=historyMostTotalPoint.ToString();
		
		ArrayList sorteArr=sortPlayer();
		for(int i=0;i<sorteArr.Count;i++){
			Transform itemTran=resultCanvas.transform.FindChild("ResultGrade"+(sorteArr.Count-i));
			itemTran.gameObject.SetActive(false);
			PlayerController pc=((GameObject)sorteArr[i]).GetComponent<PlayerController>();
			int goldCount=pc.GoldCount;
			// The bonus is indexed by rank minus one. With 10 players, i = 9 is rank 1 and reads
			// BONUS_ARRAY_LOCK[0].
			int bonusLock=GameConst.BONUS_ARRAY_LOCK[sorteArr.Count-i-1];
			string name=pc.PlayerName;
			itemTran.FindChild("Name").GetComponent<Text>().text=name;
			itemTran.FindChild("PointsNum").GetComponent<Text>().text=pc.TotalPoint.ToString();
			itemTran.FindChild("GoldNum").GetComponent<Text>().text=goldCount.ToString();
			itemTran.FindChild("KillNum").GetComponent<Text>().text=pc.KillCount.ToString();
			itemTran.FindChild("BonusNum").GetComponent<Text>().text=bonusLock.ToString();
			// The first seven entries in ascending order are drawn pale. With ten players these
			// are ranks 10 down to 4.
			if(i<7){
				Color paleColor=GameConst.COLOR_PALE;
				if(itemTran.FindChild("Rack2-9")!=null){
					itemTran.FindChild("Rack2-9").GetComponent<Text>().color=paleColor;
				}
				itemTran.FindChild("Name").GetComponent<Text>().color=paleColor;
				itemTran.FindChild("PointsNum").GetComponent<Text>().color=paleColor;
				itemTran.FindChild("GoldNum").GetComponent<Text>().color=paleColor;
				itemTran.FindChild("BonusNum").GetComponent<Text>().color=paleColor;
				itemTran.FindChild("KillNum").GetComponent<Text>().color=paleColor;
			}
			// The local player's row is found by role name and coloured green, using the lighter
			// green when it is also a pale row. Its bonus becomes rewardGold.
			if(name==PlayerManager.getInstance().RoleInfo.role_name){
				rewardGold=bonusLock;
				Color selfColor;
				if(i<7){
					selfColor=GameConst.COLOR_GREEN1;
				}else{
					selfColor=GameConst.COLOR_GREEN;
				}
				if(itemTran.FindChild("Rack2-9")!=null){
					itemTran.FindChild("Rack2-9").GetComponent<Text>().color=selfColor;
				}
				itemTran.FindChild("Name").GetComponent<Text>().color=selfColor;
				itemTran.FindChild("PointsNum").GetComponent<Text>().color=selfColor;
				itemTran.FindChild("GoldNum").GetComponent<Text>().color=selfColor;
				itemTran.FindChild("KillNum").GetComponent<Text>().color=selfColor;
				itemTran.FindChild("BonusNum").GetComponent<Text>().color=selfColor;
			}
		}
		itemShowCount=sorteArr.Count;
		InvokeRepeating("itemShow",0.1f,0.1f);
		sendResultToServer();
		showSeasonResult();
		showPoint();
	}
	
	/// <summary>
	/// Runs every 0.1 s. With 10 players the count goes 9, 8, …, 0 and reveals ResultGrade1 through
	/// ResultGrade10 in turn. At -1 all invokes are cancelled and bonusNumShow runs 0.1 s later.
	/// </summary>
	private void itemShow(){
		itemShowCount--;
		if(itemShowCount<0){
			CancelInvoke();
			Invoke("bonusNumShow",0.1f);
		}else{
			resultCanvas.transform.Find("ResultGrade"+(playerArr.Count-itemShowCount)).gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Sends two messages carrying the same rank, score, kills and bonus; only the first also
	/// carries ore. Each int passes through uint.Parse of its string, which throws on a negative
	/// value. The bonus is BONUS_ARRAY_LOCK[rank-1].
	/// </summary>
	private void sendResultToServer(){
		PlayerController pc=myPlayer.GetComponent<PlayerController>();
		ReqUpBattleDataMessage msg=new ReqUpBattleDataMessage();
		msg.ore=uint.Parse(pc.GoldCount.ToString());
		msg.killNum=uint.Parse(pc.KillCount.ToString());
		msg.ranking=uint.Parse(getGrade(myPlayer).ToString());
		msg.score=uint.Parse(pc.TotalPoint.ToString());
		msg.gold=uint.Parse(GameConst.BONUS_ARRAY_LOCK[getGrade(myPlayer)-1].ToString());
		NetManager.clientSocket.WriteSend(msg);
		
		ReqBattleEnd msg1=new ReqBattleEnd();
		msg1.killNum=uint.Parse(pc.KillCount.ToString());
		msg1.ranking=uint.Parse(getGrade(myPlayer).ToString());
		msg1.score=uint.Parse(pc.TotalPoint.ToString());
		msg1.gold=uint.Parse(GameConst.BONUS_ARRAY_LOCK[getGrade(myPlayer)-1].ToString());
		NetManager.clientSocket.WriteSend(msg1);
	}
	/// <summary>
	/// Shows the rank badge and progress bar for accumulateScore plus addScore. If the sum passes
	/// the current rank's MaxScore, the rank id moves up one step and the level-up panel opens; a
	/// MaxScore of -1 marks a rank with no upper bound. This method runs twice: from showResult
	/// with addScore 0, then from showLevelUp with the match's TotalPoint.
	/// </summary>
	private void showPoint(uint addScore=0){
		int sid=(int)PlayerManager.getInstance().RoleInfo.rankSid;
		Ranking ranking=Ranking.getBySid(sid);
		uint accumulateScore=PlayerManager.getInstance().RoleInfo.accumulateScore+addScore;
		if(ranking.MaxScore!=-1&&accumulateScore>ranking.MaxScore){
			sid++;
			ranking=Ranking.getBySid(sid);
			GameObject go=PopupManager.addWindow(PopupWindowName.LEVEL_UP_PANEL,true);
			go.GetComponent<LevelUpController>().setData(ranking,accumulateScore);
		}
		Transform iconTran=resultCanvas.transform.Find("RankScore/Icon");
		iconTran.gameObject.GetComponent<Image>().enabled=false;
		Tool.removeAllChild(iconTran);
		GameObject icon=Tool.getObjectResource("Icon/"+ranking.BadgeIcon,iconTran);
		icon.transform.localScale=new Vector3(0.16f,0.16f,0.16f);
		icon.transform.Find("1").gameObject.SetActive(false);
		icon.transform.Find("2").gameObject.SetActive(false);
		icon.transform.Find("3").gameObject.SetActive(false);
		// The badge child is chosen by sid%3: remainder 0 shows "1", 1 shows "3" and 2 shows "2".
		// So sid 7 shows child "3". Uncapped ranks show none of the three.
		int level=sid/3;
		int adv=sid%3;
		if(ranking.MaxScore!=-1){
			if(adv==0){
				icon.transform.Find("1").gameObject.SetActive(true);
			}else if(adv==1){
				icon.transform.Find("3").gameObject.SetActive(true);
			}else if(adv==2){
				icon.transform.Find("2").gameObject.SetActive(true);
			}
		}
		if(ranking.MaxScore!=-1){
			// The fill is score over cap. For example, 150 points in a rank capped at 200 gives
			// 0.75 and the text "150/200".
			resultCanvas.transform.Find("RankScore/Line").GetComponent<Image>().fillAmount=(float)(PlayerManager.getInstance().RoleInfo.accumulateScore+addScore)/ranking.MaxScore;
			resultCanvas.transform.Find("RankScore/Num").GetComponent<Text>().text=(PlayerManager.getInstance().RoleInfo.accumulateScore+addScore)+"/"+ranking.MaxScore;
		}else{
			// An uncapped rank shows a full bar and MinScore over itself.
			resultCanvas.transform.Find("RankScore/Line").GetComponent<Image>().fillAmount=1;
			resultCanvas.transform.Find("RankScore/Num").GetComponent<Text>().text=ranking.MinScore+"/"+ranking.MinScore;
		}
	}
	private void showSeasonResult(){
		if(PlayerManager.getInstance().isJoinSeason){
			Text seasonNum=resultCanvas.transform.Find("Season/Num").GetComponent<Text>();
			// Season points by rank are 20, 15 and 10 for the top three and -5 for ranks 4 to 10.
			// The rank is 1-based, hence the minus one when indexing.
			int[] seasonPoints=new int[]{20,15,10,-5,-5,-5,-5,-5,-5,-5};
			uint rank=uint.Parse(getGrade(myPlayer).ToString());
			seasonNum.text=seasonPoints[rank-1].ToString();
			Button btnSeasonRule=resultCanvas.transform.Find("Season/Btn").GetComponent<Button>();
			btnSeasonRule.onClick.AddListener(()=>{
				PopupManager.addWindow(PopupWindowName.SEASON_RULE_PANEL,true);
			});
			
		}else{
			resultCanvas.transform.Find("Season").gameObject.SetActive(false);
		}
	}
	
	private void bonusNumShow(){
		// The loop runs i from 10 down to 1, so 10-i+1 walks the rows ResultGrade1 to
		// ResultGrade10 and reveals each bonus column.
		for(int i=10;i>0;i--){
			resultCanvas.transform.FindChild("ResultGrade"+(10-i+1)).transform.FindChild("BonusNum").gameObject.SetActive(true);
		}
		StartCoroutine(showNewRecord());
		StartCoroutine(showLevelUp());
	}
	/// <summary>
	/// Compares the local total with the static historyMostTotalPoint. A higher score replaces the
	/// record, refreshes the history text, sets isNewScore and opens the new-record popup.
	/// </summary>
	IEnumerator showNewRecord(){
		yield return new WaitForSeconds(0);
		//判断是否是历史最高成绩
		PlayerController playercon=myPlayer.GetComponent<PlayerController>();
		if(playercon.TotalPoint>historyMostTotalPoint){
			historyMostTotalPoint=playercon.TotalPoint;
			resultCanvas.transform.Find("HistoryText").gameObject.GetComponent<Text>().text=historyMostTotalPoint.ToString();
			isNewScore=true;
			GameObject go=PopupManager.addWindow(PopupWindowName.NEW_RECORD,true);
			go.GetComponent<NewRecordController>().setData(playercon.TotalPoint);
		}
	}
	/// <summary>
	/// After 0.9 s, showPoint runs again with this match's total added, so the bar and any
	/// promotion reflect the new score. The back button is wired after that.
	/// </summary>
	IEnumerator showLevelUp(){
		yield return new WaitForSeconds(0.9f);
		showPoint(uint.Parse(myPlayer.GetComponent<PlayerController>().TotalPoint.ToString()));
		Button back=resultCanvas.transform.FindChild("BtnBack").GetComponent<Button>();
		back.onClick.AddListener(()=>{
			btnBackHandler();
		});
	}
	/// <summary>
	/// Calls gameOver on each player, then disables and destroys it, and destroys every tracked
	/// gold, gold hall and bullet. The four static lists are then emptied so the next match starts
	/// with none. The main scene loads only when isLoadMain is set.
	/// </summary>
	public void btnBackHandler(bool isLoadMain=true){
		for(int i=0;i<playerArr.Count;i++){
			var player=playerArr[i] as GameObject;
			player.GetComponent<PlayerController>().gameOver();
			player.GetComponent<PlayerController>().enabled=false;
			Destroy(player);
		}
		for(int i=0;i<goldArr.Count;i++){
			Destroy((GameObject)goldArr[i]);
		}
		for(int i=0;i<goldHallArr.Count;i++){
			Destroy((GameObject)goldHallArr[i]);
		}
		for(int i=0;i<bulletArr.Count;i++){
			Destroy((GameObject)bulletArr[i]);
		}
		goldArr.Clear();
		goldHallArr.Clear();
		playerArr.Clear();
		bulletArr.Clear();
		PopupManager.removeWindow(PopupWindowName.RELIVE_PANEL);
		AlertManager.remove(AlertManager.AlertType.OKCancel);
		if(isLoadMain){
			UnityEngine.SceneManagement.SceneManager.LoadScene ("main");
		}
	}
	public void resetLevel() {
	}
	/// <summary>
	/// Read by Awake and cleared by the first Update, which then sets inited and draws the first
	/// ranking.
	/// </summary>
	private bool isFirst=true;
	
	// Update is called once per frame
	void Update () {
		// Once the match is over, nothing more is counted or drawn.
		if(isGameover){
			return;
		}
		//计算FPS
		++i_Frames;
		
		// FPS is the frames counted over at least f_UpdateInterval real seconds. For example, 31
		// frames over 0.52 s gives about 59.6, shown with two decimals.
		if (Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval) {
			f_Fps = i_Frames/(Time.realtimeSinceStartup - f_LastInterval);
			i_Frames = 0;
			f_LastInterval = Time.realtimeSinceStartup;
		}
		if(FPS!=null)
			FPS.GetComponent<Text>().text="FPS:"+f_Fps.ToString("f2");
		
		// The first Update comes after Start, so every player exists by now. Setting inited lets
		// sortPlayer rank them for the first scoreboard.
		if(isFirst){
			isFirst=false;
			inited=true;
			updateGarade();
		}
	}
	/// <summary>
	/// True from the first sampled step of a touch until its release.
	/// </summary>
	bool isStartClick=false;
	private GameObject goPointPre;
	private GameObject digPointPre;
	private GameObject digPoint;
	void FixedUpdate() {
		if(isGameover){
			return;
		}
		//硬控制
		if(GameConfig.contolType==(int)GameConfig.ControlType.TOUCH){
			if(!myPlayer.GetComponent<PlayerController>().isDead&&!isGameover){
				touchCheck();
			}
		}
		
	}
	/// <summary>
	/// While the touch is held, the first sample records the start point and the marker follows the
	/// ray hit. On release, the ground distance between start and end decides the action. Over 4
	/// units is a drag, and the dwarf attacks along it: start (0,0) and end (3,4) give distance 5
	/// and direction (3,4). A distance of 4 or less is a tap.
	/// </summary>
	private void touchCheck() {
		if(Input.GetMouseButton(0)){
			RaycastHit rayObject=getRayObject(Input.mousePosition);
			if(!isStartClick){
				isStartClick=true;
				begin_line=Input.mousePosition;
				begin_groundPos=new Vector2(rayObject.point.x,rayObject.point.z);
			}
			mousePoint.SetActive(true);
			mousePoint.transform.position=rayObject.point;
		}else if(isStartClick){
			isStartClick=false;
			RaycastHit rayObject=getRayObject(Input.mousePosition);
			end_line=Input.mousePosition;
			end_groundPos=new Vector2(rayObject.point.x,rayObject.point.z);
			//判断是点击到某物
			float distance=Vector2.Distance(end_groundPos,begin_groundPos);
			if(distance>4){
				Vector2 directionPos=end_groundPos-begin_groundPos;
				myPlayer.GetComponent<PlayerController>().attack(directionPos);
				
			}else{
				mousePoint.SetActive(false);
				// A tap whose ray hits nothing has no point to walk to.
				if(rayObject.collider==null){
					return;
				}
				// Only one dig marker exists at a time, so the previous one is removed before a
				// new order.
				GameObject.DestroyImmediate(digPoint);
				GameObject rayObj=rayObject.collider.gameObject;
				Vector3 target=new Vector3(rayObject.point.x,0,rayObject.point.z);
				GameObject targetObj=null;
				// Tapping an object whose name starts with GoldHall makes the hall itself the
				// target and parents a dig marker to it. Tapping anything else spawns a go marker
				// at the flattened point and passes no target object.
				if(rayObj.name.StartsWith("GoldHall")){
					targetObj=rayObj;
					digPoint=(GameObject)Instantiate(digPointPre,rayObj.transform);
					digPoint.transform.localPosition=Vector3.zero;
				}else{
					Instantiate(goPointPre,target,this.transform.rotation);
				}
				myPlayer.GetComponent<PlayerController>().agentTarget(target,targetObj);
			}
		}
	}
	/// <summary>
	/// Destroys the given line after length seconds.
	/// </summary>
	IEnumerator destroyLine(VectorLine line,float length){
		yield return new WaitForSeconds(length);
		VectorLine.Destroy(ref line);
	}

	/// <summary>  
	/// 透过点击 传一个Ray 在场景中射出一条射线 来判断点击 点 返回 射线碰撞信息  
	/// </summary>  
	/// <returns></returns>  
	RaycastHit getRayObject(Vector2 screenPos) {
		//在场景中点击的obj  
		GameObject clickObj = null;
		//像数屏幕上的一个点  
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		//检测射线碰撞  
		RaycastHit hit;

		// When nothing is hit, hit keeps its default value: a null collider and the point (0,0,0).
		if (Physics.Raycast(ray, out hit)) {
			clickObj = hit.collider.gameObject;
		}

		return hit;
	}


	private float f_Fps;
	/// <summary>
	/// Bubble-sorts a copy of playerArr by TotalPoint in ascending order, so the highest scorer
	/// ends up last. The strict comparison keeps tied players in list order. Returns an empty list
	/// before inited is set.
	/// </summary>
	public ArrayList sortPlayer(){
		if(!inited){
			return new ArrayList();
		}
		ArrayList tempPlayerArr=(ArrayList)playerArr.Clone();
		for(int i=0;i<tempPlayerArr.Count;i++){
			for(int j=0;j<tempPlayerArr.Count-1-i;j++){
				PlayerController pc=((GameObject)tempPlayerArr[j]).GetComponent<PlayerController>();
				PlayerController pc1=((GameObject)tempPlayerArr[j+1]).GetComponent<PlayerController>();
				if(pc.TotalPoint>pc1.TotalPoint){
					GameObject temp=(GameObject)tempPlayerArr[j+1];
					tempPlayerArr[j+1]=tempPlayerArr[j];
					tempPlayerArr[j]=temp;
				}
			}
		}
		return tempPlayerArr;
	}
	/// <summary>
	/// Rank counts from the top. In a list of 10, index 9 gives rank 1 and index 0 gives rank 10. A
	/// player not in the list gives 0.
	/// </summary>
	public int getGrade(GameObject player){
		ArrayList tempPlayerArr=sortPlayer();
		int index=0;
		for(;index<tempPlayerArr.Count;index++){
			if(player==(GameObject)tempPlayerArr[index])
				break;
		}
		return tempPlayerArr.Count-index;
	}
	/// <summary>
	/// 更新玩家排名
	/// </summary>
	public void updateGarade(string type=""){

		if(!inited){
			return;
		}
		// The top-five rows read the ranking backwards through Count-1-i and fill NameGrade1 to
		// NameGrade5 with name, score and flag. The MyGrade block instead scans the entries in
		// ascending order for the role name and shows rank Count-i.
		ArrayList tempPlayerArr=sortPlayer();

		for(int i=0;i<tempPlayerArr.Count;i++){
			PlayerController pc=((GameObject)tempPlayerArr[tempPlayerArr.Count-1-i]).GetComponent<PlayerController>();
			if(i<5){
				GameObject item=gameGrade.transform.FindChild("NameGrade"+(i+1)).gameObject;
				Color itemColor=Color.white;
				item.transform.FindChild("Name").gameObject.GetComponent<Text>().color=itemColor;
				item.transform.FindChild("Total").gameObject.GetComponent<Text>().color=itemColor;
				item.transform.FindChild("Name").gameObject.GetComponent<Text>().text=pc.PlayerName;
				item.transform.FindChild("Total").gameObject.GetComponent<Text>().text=pc.TotalPoint.ToString();
				
				item.transform.Find("Country").gameObject.GetComponent<Image>().enabled=false;
				Tool.removeAllChild(item.transform.Find("Country"));
				GameObject country= Tool.getObjectResource("Icon/icon_flag_"+pc.PlayerData.country,item.transform.Find("Country"));
				country.transform.rectTransform().sizeDelta=new Vector2(40,40);
				//更新自己的名次
				if(pc.PlayerName.Equals(GameConst.MY_NAME)){
					Color myColor=GameConst.COLOR_GREEN;
					item.transform.FindChild("Name").gameObject.GetComponent<Text>().color=myColor;
					item.transform.FindChild("Total").gameObject.GetComponent<Text>().color=myColor;
				}
			}
			if(((GameObject)tempPlayerArr[i]).GetComponent<PlayerController>().PlayerName==PlayerManager.getInstance().RoleInfo.role_name){
				gameGrade.transform.FindChild("MyGrade/Name").gameObject.GetComponent<Text>().text=((GameObject)tempPlayerArr[i]).GetComponent<PlayerController>().PlayerName;
				gameGrade.transform.FindChild("MyGrade/Total").gameObject.GetComponent<Text>().text=((GameObject)tempPlayerArr[i]).GetComponent<PlayerController>().TotalPoint.ToString();
				gameGrade.transform.FindChild("MyGrade/Grade").gameObject.GetComponent<Text>().text=(tempPlayerArr.Count-i).ToString();
				gameGrade.transform.Find("MyGrade/Country").gameObject.GetComponent<Image>().enabled=false;
				Tool.removeAllChild(gameGrade.transform.Find("MyGrade/Country"));
				GameObject country= Tool.getObjectResource("Icon/icon_flag_"+((GameObject)tempPlayerArr[i]).GetComponent<PlayerController>().PlayerData.country,gameGrade.transform.Find("MyGrade/Country"));
				country.transform.rectTransform().sizeDelta=new Vector2(40,40);
				
				myCount.transform.FindChild("MyGold").gameObject.GetComponent<Text>().text=((GameObject)tempPlayerArr[i]).GetComponent<PlayerController>().GoldCount.ToString();
				myCount.transform.FindChild("MyKill").gameObject.GetComponent<Text>().text=((GameObject)tempPlayerArr[i]).GetComponent<PlayerController>().KillCount.ToString();
			}
			// Every player's crown is cleared, and only the top scorer, i = 0 in descending order,
			// gets it back.
			pc.setCrown(false);
			if(i==0){
				pc.setCrown(true);
			}
		}
	}
	/// <summary>
	/// 创建玩家
	/// </summary>
	/// <param name="len">Length 电脑数量.</param>
	public void createPlayer(int len){
		// The local dwarf is the scene object, not a prefab copy. It is placed, added first to
		// playerArr and given the player's wear data; then len AI dwarfs follow.
		playerPre=Resources.Load("DwarfController") as GameObject;
		
		myPlayer=GameObject.Find("DwarfController");
		myPlayer.transform.position=getWalkablePos();
		playerArr.Add(myPlayer);
		PlayerData playerData=new PlayerData();
		playerData.wearDic=PlayerManager.getInstance().wearDic;
		playerData.roleName=PlayerManager.getInstance().RoleInfo.role_name;
		playerData.country="CHN";
		myPlayer.GetComponent<PlayerController>().PlayerData=playerData;
		myPlayer.GetComponent<PlayerController>().initWearInfo();
		
		uint accumulateScore=PlayerManager.getInstance().RoleInfo.accumulateScore;
		// The AI level comes from accumulated score in 100-point steps: up to 100 gives 1, 250
		// gives 3, and over 500 gives 6.
		int playerLevel;
		if(accumulateScore<=100){
			playerLevel=1;
		}else if(accumulateScore<=200){
			playerLevel=2;
		}else if(accumulateScore<=300){
			playerLevel=3;
		}else if(accumulateScore<=400){
			playerLevel=4;
		}else if(accumulateScore<=500){
			playerLevel=5;
		}else{
			playerLevel=6;
		}
		
		// The first AI_NUMS[level-1] AIs are created as low AIs and the rest as normal AIs, all at
		// the same level.
		int lowAICount=GameConst.AI_NUMS[playerLevel-1];
		
		
		for(int i=0;i<len;i++){
			if(i<=lowAICount-1){
				createPlayer(false,playerLevel,true);
			}else{
				createPlayer(false,playerLevel);
			}
		}
	}
	/// <summary>
	/// 创建玩家
	/// </summary>
	/// <param name="isSelf">If set to <c>true</c> is self.</param>
	/// <param name="aiLevel">Ai level.</param>
	private void createPlayer(bool isSelf,int aiLevel,bool isLowAI=false){
		playerIndex++;
		// Each AI is a prefab copy whose PlayerAIController points back to this controller.
		GameObject playerTemp=Instantiate<GameObject>(playerPre);
		
		playerTemp.GetComponent<PlayerController>().isSelf=isSelf;
		playerTemp.GetComponent<PlayerController>().PlayerData=getPlayerData();
		PlayerAIController playerAI=playerTemp.AddComponent<PlayerAIController>();
		playerAI.gameController=this;
		playerAI.aiLevel=aiLevel;
		playerAI.isLowAI=isLowAI;
		
		playerTemp.tag="Player";
		
		playerTemp.transform.position=getWalkablePos();
		playerArr.Add(playerTemp);
		
		// Collisions between the new dwarf's capsule and every listed player, itself included, are
		// ignored, so dwarfs pass through one another.
		foreach(GameObject obj in playerArr){
			Physics.IgnoreCollision(playerTemp.GetComponent<CapsuleCollider>(),obj.GetComponent<CapsuleCollider>());
		}
	}
	private ArrayList nameExistArr=new ArrayList();
	/// <summary>
	/// Draws random AIConfig indices until it finds one unused in this match, so no two AIs share a
	/// config. The loop ends only while AIConfig.Count exceeds the number of indices already taken.
	/// </summary>
	private PlayerData getPlayerData(){
		int index=UnityEngine.Random.Range(0,AIConfig.Count);
		while (nameExistArr.Contains(index)) {
			index=UnityEngine.Random.Range(0,AIConfig.Count);	
		}
		nameExistArr.Add(index);
		AIConfig aiConfig=AIConfig.get(index);
		PlayerData pd=new PlayerData();
		pd.wearDic[PropType.BAG]=aiConfig.Bag;
		pd.wearDic[PropType.LANTERN]=aiConfig.Lantern;
		pd.wearDic[PropType.ROLE_MODEL]=aiConfig.RoleModel;
		pd.wearDic[PropType.WEAPON]=aiConfig.Weapon;
		pd.roleName=aiConfig.Name;
		pd.country=aiConfig.Country;
		return pd;
	}
	/// <summary>
	/// 创建黄金堂
	/// </summary>
	/// <param name="len">Length.</param>
	public void createGoldHall(int len){
		// The gold hall prefab is chosen by GameConfig.mapName. Each copy gets a
		// GoldHallController and a random walkable position.
		GameObject goldTempPre=Resources.Load("MapItem/"+GameConfig.mapName+"_GoldHall") as GameObject;
		for(int i=0;i<len;i++){
			playerIndex++;
			GameObject goldHall=Instantiate<GameObject>(goldTempPre);
			goldHall.AddComponent<GoldHallController>();
			goldHallArr.Add(goldHall);
			goldHall.transform.position=getWalkablePos();
		}
	}
	/// <summary>
	/// 挖掘之后产生金矿
	/// </summary>
	public void creatGoldHallAfterDig(){
		// Adds one hall per dig until the total, first batch included, reaches TOTAL_GOLD_HALL.
		if(goldHallCreated<GameConst.TOTAL_GOLD_HALL){
			createGoldHall(1);
			goldHallCreated++;	
		}
	}
	public static bool IsInWalkable(Vector3 pos)
	{
		NavMeshHit hit;
		// A point counts as walkable if a NavMesh point lies within 0.1 units of it in area mask
		// 1.
		return NavMesh.SamplePosition(pos, out hit, 0.1f, 1);
	}
	/// <summary>
	/// Bounds of the spawn box. Random.Range with ints excludes the maximum, so x and z fall in
	/// -50..49.
	/// </summary>
	const int lenXBegin=-50;
	const int lenXEnd=50;
	const int lenZBegin=-50;
	const int lenZEnd=50;
	public static Vector3 getWalkablePos(){
		Vector3 pos;
		int x;
		int z;
		// Retries random grid points until one lies on the NavMesh.
		while(true){
			x=UnityEngine.Random.Range(lenXBegin,lenXEnd);
			z=UnityEngine.Random.Range(lenZBegin,lenZEnd);
			pos=new Vector3(x,0,z);
			if(IsInWalkable(pos)){
				break;
			}
		}
		bool isHadGold=false;
		for(int k=0;k<goldHallArr.Count;k++){
			GameObject goldObj=(GameObject)goldHallArr[k];
			if(goldObj!=null){
				if(Vector3.Distance(goldObj.transform.position, pos)<1){
					isHadGold=true;
					break;
				}
			}
			
		}
		// A point within 1 unit of an existing gold hall is rejected, and a fresh one is drawn by
		// recursion.
		if(isHadGold){
			pos=getWalkablePos();
		}
		return pos;
	}
	/// <summary>
	/// 计算当前场景连通的所有点
	/// </summary>
	/// <returns>The cur scene road list.</returns>
	/// <param name="leftBottom">Left bottom.</param>
	/// <param name="rightTop">Right top.</param>
	public static  string GetCurSceneRoadList(Vector2 leftBottom ,Vector2 rightTop){
		// Builds a mesh from the NavMesh triangulation on a Driver object, creating it if absent,
		// and gives it a renderer, a Diffuse material and a collider. It then samples a grid of
		// length-sized cells between the two corners by casting down from y 15 for 50 units onto
		// that collider.
		int length=1;
		GameObject root=GameObject.Find("Driver");
		if(root==null)
		{
			root=new GameObject();
		}
		//获取NavMesh的资源
		NavMeshTriangulation tri = NavMesh.CalculateTriangulation();
		Mesh mesh = new Mesh();
		mesh.Clear();
		mesh.vertices = tri.vertices;
		mesh.triangles = tri.indices;
		MeshFilter filter = root.GetComponent<MeshFilter>();
		if(filter==null)
		{
			filter = root.AddComponent<MeshFilter>();
		}
		if(filter!=null)
		{
			filter.sharedMesh = mesh;
		}
		
		MeshRenderer renderer = root.GetComponent<MeshRenderer>();
		if(renderer==null)
		{
			renderer = root.AddComponent<MeshRenderer>();
		}
		
		//添加shader
		Shader shader = Shader.Find("Diffuse");
		renderer.sharedMaterial = new Material(shader);
		
		//添加碰撞体
		MeshCollider coll = root.GetComponent<MeshCollider>();
		if(coll==null)
		{
			coll = root.AddComponent<MeshCollider>();
		}
		coll.sharedMesh = mesh;
		
		StringBuilder sb=new StringBuilder();
		int lenX=(int)((rightTop.x-leftBottom.x)/length);
		int lenY=(int)((rightTop.y-leftBottom.y)/length);
		for(int i=0;i<lenY;i++){
			for(int j=0;j<lenX;j++){
				float posX=(leftBottom.x+j*length+length/2f);
				float posZ=(leftBottom.y+i*length+length/2f);
				Vector3 origin=new Vector3(posX,15,posZ);
				Ray ray=new Ray(origin,Vector3.down);
				RaycastHit hit;
				// A hit marks the cell "0" and a miss marks it "1". Cells are separated by commas,
				// and every row, the last included, ends with "_". From (0,0) to (2,2), cell
				// centres sit at 0.5 and 1.5, giving "a,b_c,d_".
				if(coll.Raycast(ray,out hit,50f)){
					sb.Append("0");
				}else{
					sb.Append("1");
				}
				if(j!=lenX-1){
					sb.Append(",");
				}
			}
			if(i!=lenY){
				sb.Append("_");
			}
		}
		return sb.ToString();
	}
	/// <summary>
	/// 退出游戏
	/// </summary>
	void OnApplicationQuit(){
		// Networking is stopped when the application quits.
		NetManager.getIntance().stopNet();
	}
	void OnApplicationPause(bool pause){
	}
	
	
}
