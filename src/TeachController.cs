/*
 * Runs a four-page tutorial panel whose pages sit in a scroll view. The previous and next buttons
 * and drags released on the scrollbar change curIndex, and updataView turns curIndex into a target
 * scrollbar value that Update eases toward each frame. The last page shows a start button and a
 * checker, and the checker's tick sets isCanShowTeachPanel when the panel is disabled, which is
 * then written to a config file. After updataControlType is called, Update also switches the first
 * page between its touch and joystick hints.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Assets.Scripts;
using Assets.Scripts.tool;

public class TeachController : MonoBehaviour
{

    /// <summary>
    /// Must match the length of scrollVlaues and the number of Teach pages whose close buttons are
    /// looked up in Start.
    /// </summary>
    int totalPage = 4;//教学总页数

    private const float MOVE_SPEED = 1f;

    private const float SMOOTH_TIME = 0.2f;

    private int curIndex = 0;

    GameObject preButton;
    GameObject nextButton;
    GameObject showState;

    GameObject startBtn;
    GameObject checkBtn;

    GameObject panel;

	/// <summary>
	/// Set from outside by updataControlType and consumed by the next Update.
	/// </summary>
	bool isSetNewControlType = false;
    public Scrollbar m_Scrollbar;
    public ScrollRect m_ScrollRect;

    float mTargetValue;

    bool mNeedMove = false;

    /// <summary>
    /// Velocity carried between SmoothDamp calls; it has to persist across frames for the easing to
    /// stay smooth.
    /// </summary>
    float mMoveSpeed;
    float dragTolerance = 0.05f;

    /// <summary>
    /// Scrollbar value for each page, indexed by curIndex; the two ends stop short of 0 and 1.
    /// </summary>
    float[] scrollVlaues= { 0.026f,0.347f, 0.669f,0.985f };


    // Use this for initialization
    void Start()
    {

        panel = GameObject.Find("CanvasFront/TeachPlane");

        panel.transform.FindChild("Teach/TeachCanvas/Teach3/GoldText").GetComponent<Text>().text = "剩余金块×" + GameConst.TOTALPOINT_PERSENT_GOLD;
        panel.transform.FindChild("Teach/TeachCanvas/Teach3/KillText").GetComponent<Text>().text = "击中敌人×" + GameConst.TOTALPOINT_PERSENT_KILL;

        preButton = GameObject.Find("CanvasFront/TeachPlane/ButtonLeft");
        nextButton = GameObject.Find("CanvasFront/TeachPlane/ButtonRight");

        startBtn = panel.transform.FindChild("StartBtn").gameObject;
        checkBtn = panel.transform.FindChild("Cheker").gameObject;


        for (int i = 0; i < totalPage; i++)
        {
            // Each page from Teach0 to Teach3 has its own close button, and every one of them only
            // hides the panel.
            Button quitButton = GameObject.Find("CanvasFront/TeachPlane/Teach/TeachCanvas/Teach" + i + "/ButtonClose").GetComponent<Button>();
            quitButton.onClick.AddListener(() => {
                closeHandler();
            });
        }

        preButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            preHandler();
        });
        nextButton.GetComponent<Button>().onClick.AddListener(() =>
        {
			nextHandler();
        });

		Button showBtn =panel.transform.FindChild ("Cheker").GetComponent<Button> ();
		showState = panel.transform.FindChild ("Cheker/Right").gameObject;
		// Clicking the checker flips its Right tick, and OnDisable reads that tick to store the
		// don't-show-again choice.
		showBtn.GetComponent<Button> ().onClick.AddListener (() => {
			if(showState.activeSelf){
				showState.SetActive(false);
			}else{
				showState.SetActive(true);
			}
		});

        curIndex = 0;
        updataView();
        Debug.Log("start teach");
    }


	public void updataControlType () {
		isSetNewControlType = true;
	}


    void Update()
    {
        if (mNeedMove)
        {
            // Within 0.01 of the target, the value is snapped onto it and movement stops, so the
            // easing ends on the exact page value.
            if (Mathf.Abs(m_Scrollbar.value - mTargetValue) < 0.01f)
            {
                m_Scrollbar.value = mTargetValue;
                mNeedMove = false;
                return;
            }
            m_Scrollbar.value = Mathf.SmoothDamp(m_Scrollbar.value, mTargetValue, ref mMoveSpeed, SMOOTH_TIME);
        }


		if (isSetNewControlType) {
			isSetNewControlType = false;
			// Both hints are turned on and then the one not matching GameConfig.contolType is
			// hidden, which leaves exactly one visible.
			panel.transform.Find ("Teach/TeachCanvas/Teach0/Touch").gameObject.SetActive(true);
			panel.transform.Find ("Teach/TeachCanvas/Teach0/JoyStick").gameObject.SetActive(true);
			if (GameConfig.contolType == (int)GameConfig.ControlType.JOYSTICK) {
				panel.transform.Find ("Teach/TeachCanvas/Teach0/Touch").gameObject.SetActive(false);
			} else {
				panel.transform.Find ("Teach/TeachCanvas/Teach0/JoyStick").gameObject.SetActive(false);
			}
		}
    }

    public void OnPointerDown()
    {
        // Stops the easing as soon as a drag begins, so Update doesn't pull the scrollbar against
        // the finger.
        mNeedMove = false;
    }

    public void OnPointerUp()
    {
        // Picks a neighbouring page from where the drag was released. Page 0 compares only with
        // dragTolerance, so any release beyond 0.05 moves to page 1.
        switch (curIndex)
        {
            case 0:
                if (m_Scrollbar.value <= dragTolerance)
                {
                    moveTo(0);
                }
                    else if (m_Scrollbar.value >= dragTolerance)
                {
                    moveTo(1);
                }
                break;
            case 1:
                // A drag has to pass the current page's value by dragTolerance to turn the page.
                // From page 1 at 0.347, a release at 0.25 goes to page 0 and one at 0.40 goes to
                // page 2. At 0.32 neither branch runs, so curIndex stays 1.
                if (m_Scrollbar.value <= scrollVlaues[1] - dragTolerance)
                {
                    moveTo(0);
                }
                else if (m_Scrollbar.value >= scrollVlaues[1] + dragTolerance)
                {
                    moveTo(2);
                }
                break;
            case 2:
                if (m_Scrollbar.value <= scrollVlaues[2] - dragTolerance)
                {
                    moveTo(1);
                }
                else if (m_Scrollbar.value >= scrollVlaues[2] + dragTolerance)
                {
                    moveTo(3);
                }
                break;
            case 3:
                if (m_Scrollbar.value <= scrollVlaues[3] - dragTolerance)
                {
                    moveTo(2);
                }
                else if (m_Scrollbar.value >= scrollVlaues[3] - dragTolerance)
                {
                    moveTo(3);
                }
                break;
            default:
                break;
        }
        // Re-targets the chosen page and restarts the easing, which also pulls a drag that was too
        // short back to its page.
        updataView();
    }

    /// <summary>
    /// Only sets the target and the index; movement begins when updataView sets mNeedMove
    /// afterwards.
    /// </summary>
    void moveTo(int index)
    {
        mTargetValue = scrollVlaues[index];
        curIndex = index;
    }

    void preHandler()
    {
        if (curIndex>0 )
        {
            curIndex -= 1;
            updataView();
        }
    }
    void nextHandler()
    {
        if (curIndex < totalPage - 1)
        {
            curIndex += 1;
            updataView();
        }
    }

    void updataView()
    {
        // For example, on the last page the target becomes 0.985, the next button is hidden, and
        // the start button and checker appear.
        mTargetValue = scrollVlaues[curIndex];
        mNeedMove = true;
        if (curIndex == 0)
        {
            preButton.SetActive(false);
        }
        else if (curIndex == totalPage - 1)
        {
            nextButton.SetActive(false);
        }
        else
        {
            preButton.SetActive(true);
            nextButton.SetActive(true);
        }
        if (curIndex == totalPage-1)
        {
            startBtn.SetActive(true);
            checkBtn.SetActive(true);
        }
        else
        {
            startBtn.SetActive(false);
            checkBtn.SetActive(false);
        }
    }

    void  closeHandler()
    {
        if(panel!=null)
        {
            panel.SetActive(false);
        }
    }
	void OnDisable(){
		// A ticked checker means the tutorial should not be shown again, so isCanShowTeachPanel is
		// the inverse of the tick.
		if(showState.activeSelf)
		{
			GameConfig.isCanShowTeachPanel = false;
		}else{
			GameConfig.isCanShowTeachPanel = true;
		}

		System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
		string strPaenl = (GameConfig.isCanShowTeachPanel == false) ? "false" : "true";
		// The file receives a single entry of the form key:true or key:false, using FileTool's
		// IS_CAN_SHOW_TEACH_PAENEL key, under persistentDataPath.
		arrayList.Add (FileTool.IS_CAN_SHOW_TEACH_PAENEL + ":" + strPaenl);
		FileTool.WriteFileSingle (Application.persistentDataPath, FileTool.WRITE_READ_CONFIG_NAME, arrayList);
	}

    void OnDestroy()
    {
        Debug.Log("teach OnDestroy");
    }

    /// <summary>
    /// Touch的操作
    /// </summary>
    private enum slideVector { nullVector, left, right }// 横滑
    private Vector2 lastPos;
    private Vector2 currentPos;
    private slideVector currentVector;
    private float timer = 0.0f;
    private slideVector lastVector;

    public float offsetTime = 0.01f;

    private Vector2 startFingerPos;
    private Vector2 nowFingerPos;
    int backValue;
    bool startPosFlag;
    float xMoveDistance;
    float yMoveDistance;
    /// <summary>
    /// Reads the mouse rather than touches. While the button is held, it samples x every offsetTime
    /// seconds and calls turnLeft or turnRight once per change of direction. A repeat of the
    /// current direction returns early without resetting lastPos or timer.
    /// </summary>
    void touch()
    {
        if (Input.GetMouseButtonDown(0))
        {
            lastPos = Input.mousePosition;
            currentPos = Input.mousePosition;
            timer = 0.0f;
        }

        if (Input.GetMouseButton(0))
        {
            currentPos = Input.mousePosition;
            timer += Time.deltaTime;
            if (timer > offsetTime)
            {
                if (currentPos.x < lastPos.x)
                {
                    if (currentVector == slideVector.left)
                    {
                        return;
                    }
                    lastVector = slideVector.left;
                    currentVector = slideVector.left;
                    turnLeft();
                }

                if (currentPos.x > lastPos.x)
                {
                    if (currentVector == slideVector.right)
                    {
                        return;
                    }
                    lastVector = slideVector.right;
                    currentVector = slideVector.right;
                    turnRight();

                }
                lastPos = currentPos;
                timer = 0.0f;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (lastVector == slideVector.nullVector || currentVector != slideVector.nullVector) { }
            else
            {
                if (lastVector == slideVector.left)
                {
                    Debug.Log("click attack left++++++++++++");

                }
                else
                {
                    Debug.Log("click attack right++++++++++++");

                }
            }
            // Clearing the direction on release lets the next drag in the same direction fire its
            // turn again.
            currentVector = slideVector.nullVector;
        }
    }

    void turnLeft()
    {
        Debug.Log("Turn left");
    }

    void turnRight()
    {
        Debug.Log("Turn right");
    }

    /// <summary>
    /// Returns -1 when the first touch has moved farther horizontally than vertically and to the
    /// right of the recorded start, 1 when it moved that way to the left, and 0 otherwise. For
    /// example, start (100,200) and now (160,210) give dx 60 against dy 10 with a positive x
    /// change, so the result is -1.
    /// </summary>
    int judueFinger()
    {
        backValue = 0;
        //判断触屏数量为1，且手指开始触屏的一瞬间
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began && startPosFlag)
            {
                //记录初次的触屏位置
                startFingerPos = Input.GetTouch(0).position;
                startPosFlag = false;
            }
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                startPosFlag = true;
            }
            nowFingerPos = Input.GetTouch(0).position;
            xMoveDistance = Mathf.Abs(nowFingerPos.x - startFingerPos.x);
            yMoveDistance = Mathf.Abs(nowFingerPos.y - startFingerPos.y);
            if (xMoveDistance > yMoveDistance)
            {
                if (nowFingerPos.x - startFingerPos.x > 0)
                {
                    backValue = -1;
                }
                else
                {
                    backValue = 1;
                }
            }
        }
        return backValue;
    }
}
