/*
 * Drives the character preview: it rebuilds the shown model with its worn weapon and bag, plays
 * fight and result clips on the model and its shadow together, and shifts the whole object aside
 * or back for panel transitions. updataModel is the only place that assigns the two animators. It
 * runs on equipment events from two controllers or from playJiesuanAnimator, so the animation
 * methods depend on a model having been loaded first.
 */
using UnityEngine;
using Assets.Scripts.manager;
using com.obrerio.miner.pbm;
using Assets.tool;
using Assets.Scripts.events;
using Assets.Scripts.tool;

public class MoveMan : MonoBehaviour {


    /// <summary>
    /// //////接口界面动画相关
    /// </summary>
    /// 

 
	private Animator animator;
	private Animator animatorShadow;
        /// <summary>
        /// Invoke looks the target up by its method-name string, so renaming MoveToSide or
        /// MoveToZore quietly stops the move.
        /// </summary>
        public void OpenPanl()
    {
        Invoke("MoveToSide", 0.2f);
          
    }           
    private void MoveToSide()
    {
            transform.position = new Vector3(10, 0, 0);
    }
    public void ClosePanl()
    {
        Invoke("MoveToZore", 0.01f);
          
    }           
    private void MoveToZore()
    {
          
        transform.position = new Vector3(0,0,0);
    }




	void Start () {
		initListener ();
	}

	void initListener() {
		// Both events are reached through their type, so they are static, and the handlers are
		// removed again in OnDestroy so the events don't keep a reference to this destroyed
		// component.
		StoreController.upDataHoeHandler += updataEquip;
		MainController.upDataHoeHandler += updataEquip;
	}

	void removeListener() {
		StoreController.upDataHoeHandler -= updataEquip;
		MainController.upDataHoeHandler -= updataEquip;
	}

	void updataModel(bool bagPos=false) {
		
		string name = string.Empty;
		GameObject model = null;
		// When no role model is worn, nothing is rebuilt and the animators keep whatever they held
		// before.
		if (PlayerManager.getInstance ().wearDic [PropType.ROLE_MODEL] != 0) {
			name = PropTool.getConfigByPropid ("propMod", PlayerManager.getInstance().wearDic[PropType.ROLE_MODEL]);

			Transform modelTrans = transform.Find ("Model");
			// Old children are cleared first, so repeated equipment events don't stack several
			// models under Model.
			Tool.removeAllChild (modelTrans);

		    model = Tool.getObjectResource("Store/" + name + "_Show", modelTrans);

			animator = model.GetComponent<Animator>();
			animatorShadow = transform.Find("Dwarf_Shadow").GetComponent<Animator> ();

		} else {
			return;
		}

        if (PlayerManager.getInstance().wearDic[PropType.WEAPON] != 0)
        {
			GameObject weaponObject = (GameObject)Resources.Load("Store/" + PropTool.getConfigByPropid("propMod", PlayerManager.getInstance().wearDic[PropType.WEAPON]));

			// The weapon is parented to the rig's Prop2 bone and reset to the bone's origin with a
			// 90 degree turn about z.
			Transform weaponTrans = model.transform.Find ("Bip001/Bip001 Prop2");
			Tool.removeAllChild (weaponTrans);

			GameObject weapon = (GameObject)Instantiate (weaponObject, weaponTrans);
			weapon.transform.localEulerAngles = new Vector3 (0, 0, 90);
			weapon.transform.localPosition = new Vector3 (0, 0, 0);

        }
        if (PlayerManager.getInstance().wearDic[PropType.LANTERN] != 0)
        {
             
        }
        if (PlayerManager.getInstance().wearDic[PropType.BAG] != 0)
        {
			// Bag prefabs are loaded with an _0 suffix on the configured model name, whereas the
			// role model uses _Show.
			GameObject bagObject = (GameObject)Resources.Load("Store/" + PropTool.getConfigByPropid("propMod", PlayerManager.getInstance().wearDic[PropType.BAG])+"_0");

			Transform bagTrans; 
			// bagPos picks the attach point: true hangs the bag from the left hand's BagPoint, and
			// false mounts it on the upper spine's BagJoint.
			if (bagPos) {
				bagTrans = model.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand/BagJoint001/BagPoint");
			} else {
				bagTrans = model.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/BagJoint");
			}

			Tool.removeAllChild (bagTrans);

			GameObject bag = (GameObject)Instantiate (bagObject, bagTrans);
			bag.transform.localEulerAngles = new Vector3 (0, 0, 0);
			bag.transform.localPosition = new Vector3 (0, 0, 0);
			bag.transform.localScale = new Vector3 (1, 1, 1);

        }
	}
	
	/// <summary>
	/// GameObject.Find only returns active objects, so all five Saorao sound objects must be active
	/// here. Both animators are then reset to idle together, which keeps the model and its shadow
	/// in step.
	/// </summary>
	public void stopFightAnimtor(){
		GameObject.Find ("Dwarf Controller/Sound/SaoraoA").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("Dwarf Controller/Sound/SaoraoB").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("Dwarf Controller/Sound/SaoraoC").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("Dwarf Controller/Sound/SaoraoD").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("Dwarf Controller/Sound/SaoraoE").GetComponent<AudioSource> ().Stop ();
		animator.Play ("idle");
		animatorShadow.Play ("idle");
	}

	public void manAnimator(int state=1) {
        
        // Requests are ignored unless layer 0 is currently in idle, so one fight clip is never cut
        // off by another.
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("idle"))
        {
            // With integer arguments, Random.Range excludes the upper bound, so this yields 1, 2
            // or 3, one for each of the saorao A to C clips. States 2 and 3 ignore this value.
            int randomState = Random.Range(1, 4);
            stopFightAnimtor();
            if (state==2)
            {
                animator.Play("saoraoE");
				animatorShadow.Play ("saoraoE");
				GameObject.Find("Dwarf Controller/Sound/SaoraoE").GetComponent<Sound2D>().EffectSoundPlay();
            }
           else if (state == 3)
            {
                animator.Play("saoraoD");
				animatorShadow.Play ("saoraoD");
				GameObject.Find("Dwarf Controller/Sound/SaoraoD").GetComponent<Sound2D>().EffectSoundPlay();
            }
            else
            {
                switch (randomState)
                {
                    case 1:
                        animator.Play("saoraoA");
				animatorShadow.Play ("saoraoA");
				GameObject.Find("Dwarf Controller/Sound/SaoraoA").GetComponent<Sound2D>().EffectSoundPlay();
                        break;
                    case 2:
                        animator.Play("saoraoB");
				animatorShadow.Play ("saoraoB");
				GameObject.Find("Dwarf Controller/Sound/SaoraoB").GetComponent<Sound2D>().EffectSoundPlay();
                        break;
                    case 3:
                        animator.Play("saoraoC");
				animatorShadow.Play ("saoraoC");
				GameObject.Find("Dwarf Controller/Sound/SaoraoC").GetComponent<Sound2D>().EffectSoundPlay();
                        break;
                }
            }
        }
	}
	public void playJiesuanAnimator(int rankNum) {
		Debug.Log ("rank:" + rankNum);
		// Rank 1 or lower plays jiesuanA and ranks 2 to 5 play jiesuanB, both after rebuilding
		// with the bag in hand. Rank 6 and above plays jiesuanC with the bag on the back. For
		// example, rank 3 gives jiesuanB.
		if (rankNum <= 1) {
			updataModel (true);
			animator.SetBool ("jiesuanA", true);
			animatorShadow.SetBool ("jiesuanA", true);
		} else if (rankNum <= 5) {
			updataModel (true);
			animator.SetBool ("jiesuanB", true);
			animatorShadow.SetBool ("jiesuanB", true);
		} else {
			updataModel ();
			animator.SetBool ("jiesuanC", true);
			animatorShadow.SetBool ("jiesuanC", true);
		}
	}
	void updataEquip(object sender,MyEventArgs e) {
		updataModel ();
	}
	void OnDestroy() {
		removeListener ();
	}
}
