/*
 * Button callbacks that find a named Sound2D object under Sound and play it as an effect, so each
 * click sound follows the effect setting. The target object must be active for Find to see it.
 */
using UnityEngine;

public class SoundMainFind : MonoBehaviour {
	
	
	void Start () {
	
	}
    
	public void playClick1(){
		GameObject.Find ("Sound/Click1").GetComponent<Sound2D>().EffectSoundPlay();
	}
    public void playClick2()
    {
        GameObject.Find("Sound/Click2").GetComponent<Sound2D>().EffectSoundPlay();
    }
    public void playClick3()
    {
        GameObject.Find("Sound/Click3").GetComponent<Sound2D>().EffectSoundPlay();
    }
    public void playPaper()
    {
        GameObject.Find("Sound/Paper").GetComponent<Sound2D>().EffectSoundPlay();
    }
    
}
