/*
 * Shows a speech bubble: three background pieces appear one after another at the delays in
 * showtime1 to showtime3, and the last piece holds a random line from GameConst.TALK_ARR.
 */
using System.Collections;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;
 

public class TalkController : MonoBehaviour
{
    public float showtime1 = 0;
    public float showtime2 = 0.2f;
    public float showtime3 = 0.4f;
    private GameObject back1;
    private GameObject back2;
    private GameObject back3;
    private Text talkText;
    // Use this for initialization
    void Start()
    {
        back1 = gameObject.transform.FindChild("Back1").gameObject;
        back2 = gameObject.transform.FindChild("Back2").gameObject;
        back3 = gameObject.transform.FindChild("Back3").gameObject;
        talkText = back3.transform.FindChild("TalkText").gameObject.GetComponent<Text>();
        talkText.text = getRandomText();
        StartCoroutine(setActiceLater(back1, showtime1));
        StartCoroutine(setActiceLater(back2, showtime2));
        StartCoroutine(setActiceLater(back3, showtime3));
    }

    IEnumerator setActiceLater(GameObject go, float length)
    {
        yield return new WaitForSeconds(length);
        go.SetActive(true);
    }

    string getRandomText()
    {
        // Integer Random.Range excludes its upper bound, so index stays inside the array.
        int index = Random.Range(0, GameConst.TALK_ARR.Length);
        return GameConst.TALK_ARR[index];
    }
}
