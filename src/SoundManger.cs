/*
 * Central audio hub that routes clips through a few AudioSources. sourcePlaying carries music
 * (menu, gameplay, club, game over and in-car tracks), tempSoundPlay carries short effects, and
 * separate sources carry breathing and hands-up sounds. Other scripts find it and call its play
 * methods, and Update stops breathing once the shared game-over flag is set. soundCount is shared
 * by InCarSound and MusicChange to step through the in-car tracks.
 */
using UnityEngine;

public class SoundManger : MonoBehaviour {

    private static SoundManger instance;

    public AudioClip S_mainMenu;
    public AudioClip S_Gameplay;
    public AudioClip[] S_InCar;
    public AudioClip S_OnBike;
    public AudioClip S_peopleCryOnShoot;
    public AudioClip S_playerHitSound;
    public AudioClip S_btnclick;
    public AudioClip S_breathSound;
    public AudioClip s_HandsUpSound;
    public AudioClip s_WomenHitedSound;
    public AudioClip S_GameOver;
    public AudioSource tempSoundPlay;
    public AudioSource sourcePlaying;
    public AudioSource BreathingSource;
    public AudioSource handsUpsoundSource;
    public AudioClip S_ClubeDance;


    public AudioSource heliNitro;
   
   /// <summary>
   /// Index into S_InCar of the current in-car track; MusicChange sets it to -1 to mean the
   /// gameplay track is playing.
   /// </summary>
   [HideInInspector] public int soundCount;
    private SoundManger() { }

    public static SoundManger Instance
    {

        get
        {
            if (instance == null)
            {
                instance = new SoundManger();
            }
            return instance;
        }
    }


    // Use this for initialization
    void Start()
    {
        handsUpsoundSource.clip = s_HandsUpSound;
        // Clears the shared game-over flag at scene start so Update does not stop breathing
        // straight away.
        GlobalConstant.isGameOver = false;
    }


    // Update is called once per frame
    void Update()
    {
        if (GlobalConstant.isGameOver == true)
        {
            BreathingSoundStop();
            
        }
    }

    public void GamePlay()
    {
            sourcePlaying.clip = S_Gameplay;
            sourcePlaying.Play();
            sourcePlaying.volume = .6f;
       
    }

    public void ClubePlay()
    {
        sourcePlaying.clip = S_ClubeDance;
        sourcePlaying.Play();
        sourcePlaying.volume = 1f;
    }
    public void  GameOverSoundPlay()
    {
        sourcePlaying.clip = S_GameOver;
        sourcePlaying.Play();
        sourcePlaying.volume = 1f;
    }


    public void OnBikeSound()
    {
        // Only assigns the clip; nothing starts playback here.
        sourcePlaying.clip = S_OnBike;
    }




    public void OnFireSoundPeople()
    {
        tempSoundPlay.clip = S_peopleCryOnShoot;
        tempSoundPlay.Play();
    }

    public void PlayerHitedSound()
    {
        // Skipped while the effects source reports it is playing, so rapid hits do not stack.
        if (!tempSoundPlay.isPlaying)
            tempSoundPlay.PlayOneShot(S_playerHitSound, 1.0f);

    }
  
    public void MainMenuSound()
    {
            sourcePlaying.clip = S_mainMenu;
            sourcePlaying.Play();
    }

    public void BtnClickSound()
    {
        tempSoundPlay.PlayOneShot(S_btnclick);
    }

    public void BreathingSoundPlay()
    {
        BreathingSource.clip = S_breathSound;
        BreathingSource.volume = 1f;
        BreathingSource.Play();
    }

    public void BreathingSoundStop()
    {
        BreathingSource.Stop();
    }

    public void HandsUpSoundPlay()
    {
        if (!handsUpsoundSource.isPlaying)
        {
            handsUpsoundSource.Play();
            
        }
    }


    public void HandsUpSoundStop()
    {
        if (handsUpsoundSource.isPlaying)
        {
            handsUpsoundSource.Stop();

        }
    }


    public void WomanHitedSoundPlay()
    {
        if (!tempSoundPlay.isPlaying)
            tempSoundPlay.PlayOneShot(s_WomenHitedSound, 1.0f);
    }


    public void InCarSound()
    {
        // Advances and wraps: with three tracks it counts 0, 1, 2 and then back to 0, and starting
        // from -1 it gives track 0.
        soundCount += 1;
        if(soundCount>S_InCar.Length-1)
        {
            soundCount = 0;
        }
        sourcePlaying.clip = S_InCar[soundCount];
        sourcePlaying.Play();
        sourcePlaying.volume = 1;
        // Looks up the GameUI on each call and shows the music-on button, since a track is now
        // playing.
        GameUI gameUI = FindObjectOfType<GameUI>();
        gameUI.vehicleUI.musicOffbtn.SetActive(false);
        gameUI.vehicleUI.musicOnbtn.SetActive(true);

        gameUI.temp = soundCount;
    }

    public void MusicChange()
    {
        // Cycles through every in-car track and then the gameplay music: with two tracks the order
        // is 0, 1, gameplay, 0, because -1 plus one restarts at track 0.
        soundCount += 1;
        if (soundCount > S_InCar.Length - 1)
        {
            
                sourcePlaying.clip = S_Gameplay;
                sourcePlaying.Play();
                sourcePlaying.volume = .6f;
           
            soundCount = -1;
        }
        else
        {
            InCarSoundChange(soundCount);
        }

        
    }

    void InCarSoundChange(int soundCount)
    {
        sourcePlaying.clip = S_InCar[soundCount];
        sourcePlaying.Play();
        sourcePlaying.volume = 1;
    }
}
