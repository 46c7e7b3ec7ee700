using UnityEngine;
using Assets.Scripts;

/// <summary>
/// Plays a computer dwarf through its PlayerController. Each frame it picks up near gold and
/// digs a hall in reach; every INIT_COMPUTER_AI + 1 frames it decides: throw at the nearest
/// opponent within DISTANCE_AI_ATTACK while it carries gold, keep away from a richer opponent
/// within DISTANCE_AI_AVOID, else walk to the nearest free hall or dropped gold. A low AI plays
/// as level 0 and never keeps away; a higher aiLevel throws more often and aims better.
/// </summary>
public class PlayerAIController : MonoBehaviour
{
    public GameContoller gameController;
    public int aiLevel = 1;
    public bool isLowAI = false;
    private PlayerController pc;
    private int frame;

    void Start()
    {
        pc = GetComponent<PlayerController>();
        // Spreads the computers' decisions over the frames.
        frame = Random.Range(0, GameConst.INIT_COMPUTER_AI + 1);
    }

    void Update()
    {
        if (GameContoller.isGameover || pc.isDead)
        {
            return;
        }
        pc.checkGoldDrop();
        pc.digGoldHall();
        if (frame-- > 0 || pc.isActing())
        {
            return;
        }
        frame = GameConst.INIT_COMPUTER_AI;
        think();
    }

    private void think()
    {
        Vector3 pos = transform.position;
        int skill = isLowAI ? 0 : aiLevel;
        PlayerController near = null, rich = null;
        float nearDis = float.MaxValue, richDis = float.MaxValue;
        foreach (GameObject player in GameContoller.playerArr)
        {
            PlayerController other = player.GetComponent<PlayerController>();
            if (other == pc || other.isDead)
            {
                continue;
            }
            float dis = Vector3.Distance(player.transform.position, pos);
            if (dis < nearDis)
            {
                near = other;
                nearDis = dis;
            }
            if (other.GoldCount > pc.GoldCount && dis < richDis)
            {
                rich = other;
                richDis = dis;
            }
        }
        // Throws on 3 + skill decisions in 10; the aim error shrinks from INIT_SHOOT_ANGER as skill rises.
        if (pc.GoldCount > 0 && nearDis < GameConst.DISTANCE_AI_ATTACK && Random.Range(0, 10) < 3 + skill)
        {
            float err = GameConst.INIT_SHOOT_ANGER * (7 - skill) / 7f;
            Vector3 v = Quaternion.Euler(0, Random.Range(-err, err), 0) * (near.transform.position - pos);
            pc.attack(new Vector2(v.x, v.z));
            return;
        }
        if (!isLowAI && richDis < GameConst.DISTANCE_AI_AVOID)
        {
            Vector3 away = pos + (pos - rich.transform.position).normalized * GameConst.DISTANCE_AI_AVOID;
            if (GameContoller.IsInWalkable(away))
            {
                pc.agentTarget(away, null);
                return;
            }
        }
        GameObject target = null;
        GameObject hall = null;
        float best = float.MaxValue;
        foreach (GameObject goldHall in GameContoller.goldHallArr)
        {
            float dis = Vector3.Distance(goldHall.transform.position, pos);
            if (!goldHall.GetComponent<GoldHallController>().IsDigging && dis < best)
            {
                target = hall = goldHall;
                best = dis;
            }
        }
        foreach (GameObject gold in GameContoller.goldArr)
        {
            float dis = Vector3.Distance(gold.transform.position, pos);
            if (!gold.GetComponent<GoldDropController>().IsChecking && dis < best)
            {
                target = gold;
                hall = null;
                best = dis;
            }
        }
        if (target != null)
        {
            pc.agentTarget(target.transform.position, hall);
        }
    }
}
