/*
 * Plays a music or effect clip from one to three AudioSources while following the GameConfig sound
 * switches. The switches are read again on each MuicSoundPlay and EffectSoundPlay call, but Start
 * uses the values captured when the component was created.
 */
using UnityEngine;
using Assets.Scripts;

public class Sound2D : MonoBehaviour {
    
    public AudioSource sound =null;
    public AudioSource sound2 =null;
    public AudioSource sound3 =null;
    public bool isBGM;
	public bool playAwake;
    public bool isRandom;
    bool EffectSoundOn = GameConfig.isSfx;
    bool BGMSoundOn = GameConfig.isMuic;

	void Start () {
        if (isBGM)
        {
            MuicSoundPlay();
        }
		else if (playAwake&&EffectSoundOn) {
			PlaySound ();
		}


	}
	public void MuicSoundPlay()
    {
        BGMSoundOn = GameConfig.isMuic;
        // Music is started in every case, and only its mute flag follows the setting, so the
        // source is playing whether music is on or off.
        sound.Play();
        if(BGMSoundOn)
        {
            sound.mute = false;
        }
        else
        {
            sound.mute = true;
        }
    }

    public void EffectSoundPlay()
    {
        EffectSoundOn = GameConfig.isSfx;
        if (EffectSoundOn)
        {
            PlaySound();
        }
    }
    void PlaySound()
    {
        // Gives 1 to 3 because the integer upper bound is excluded. When isRandom is set, sound2
        // and sound3 must be assigned as well.
        int playSoundIndex = Random.Range(1, 4);
        if(isRandom)
        {
            switch (playSoundIndex)
            {
                case 1:
                    sound.Play();
                    break;
                case 2:
                    sound2.Play();
                    break;
                case 3:
                    sound3.Play();
                    break;
            }
        }
       else
        {
            sound.Play();
        }
    }

	void Update () {
		
	}
}
