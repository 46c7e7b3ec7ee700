/*
 * Handles bullet impact. When a bullet hits a living player, it is absorbed by invincibility, uses
 * up a shield, or kills the player. After any collision, the bullet spawns a gold explosion at
 * ground level, is removed from GameContoller.bulletArr and is destroyed.
 */
using UnityEngine;

public class BulletController : MonoBehaviour {

    private GameObject goldPre;
    /// <summary>
    /// The shooter, passed on to goDeadWay when the bullet kills someone.
    /// </summary>
    private GameObject hitPlayer;

    /// <summary>
    /// 子弹所属者，它的目标会是这个player的子弹
    /// </summary>
    public GameObject HitPlayer
    {
        get
        {
            return hitPlayer;
        }

        set
        {
            hitPlayer = value;
        }
    }

    // Use this for initialization
    void Start()
    {
        this.goldPre = Resources.Load("Effect/Gold Explosion") as GameObject;
        

	}
	// Update is called once per frame
	void Update () {
     
	}



    private void OnCollisionEnter(Collision collisionInfo)
    {
        //撞击到角色上
        if (collisionInfo.gameObject.name.StartsWith("DwarfController") && !GameContoller.isGameover)
        {
            GameObject victim = collisionInfo.gameObject;
            
            if (victim.GetComponent<PlayerController>().isDead == false)
            {
                // Invincibility is checked first, so an active shield is not used up while the
                // player is invincible.
                if (victim.GetComponent<BuffManagerController>().IsWuDi)
                {

                }else if(victim.GetComponent<BuffManagerController>().IsHuDun){
                    victim.GetComponent<BuffManagerController>().hundunEnd();
                }else{
                    victim.GetComponent<PlayerController>().goDeadWay(HitPlayer);

                }




            }
        }
        //该子弹销毁
        bulletDrop();

    }



    //子弹全部消失时掉落钱币的算法
    private void bulletDrop()
    {
        Quaternion xuanzhuan = new Quaternion(0, 0, 0, 1);
        Vector3 spawnPosition;
        // A y of 0 drops the gold on the ground plane below the bullet.
        spawnPosition = new Vector3(this.transform.position.x, 0, this.transform.position.z);
        GameObject goldDrop;
        goldDrop = Instantiate(this.goldPre, spawnPosition, xuanzhuan) as GameObject;
        goldDrop.gameObject.AddComponent<GoldDropController>();

        //删除子弹
        GameContoller.bulletArr.Remove(this.transform.gameObject);
        Destroy(this.transform.gameObject);


    }



    /// <summary>
    /// 接触的时候
    /// 
    /// 0319原本写的是开启trigger的碰撞，但是经过试验，是关闭trigger碰撞，使用OnCollisionEnter方法进行碰撞
    /// </summary>
    /// <param name="collider"></param>
    private void OnTriggerEnter(Collider collider)
    {
        Debug.Log("OnTriggerEnter碰撞到的物体的名字是：" + collider.gameObject.name);
    }

}
