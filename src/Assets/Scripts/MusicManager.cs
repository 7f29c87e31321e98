/*
 * Keeps one persistent audio manager. It loops the background music, plays an ambient effect every
 * five to ten seconds and plays numbered effects on request through SetSfx.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicManager : MonoBehaviour
{   
    public static MusicManager mInstance;
    public AudioSource mAudio, mSfx;
    public AudioClip[] mMusic;

    public AudioClip[] mSound;
    float SoundDelayTimer ;
    Scene m_Scene;

    void Awake()
    {   
    
        if(mInstance == null)
        {   
            mInstance = this;
            DontDestroyOnLoad(mInstance);
            mAudio.volume = 0.5f;
            SoundDelayTimer = 0;
        }
        else
        {
            Destroy(this.gameObject);
        }

        // When an instance wakes in the Menu scene, the persistent GameManager object is
        // destroyed, so a new game starts with a fresh manager.
        m_Scene = SceneManager.GetActiveScene();
        if (m_Scene.name == "Menu")
        { 
            if(GameObject.Find("GameManager")!=null)
            {
                Destroy(GameObject.Find("GameManager").gameObject);

            }
                
        }
    }

    void Update()
    {
        //Siempre suena
        if (!mAudio.isPlaying)
        {
            SetLoopMusic();
        }

        SetRandomSfx();
    }
    void SetLoopMusic()
    {
        mAudio.clip = mMusic[1];
        mAudio.Play();
        mAudio.loop = true;
        
    }

    void SetRandomSfx()
    {
        SoundDelayTimer -= Time.deltaTime;
        if (SoundDelayTimer  <= 0)
        {
            SoundDelayTimer = Random.Range(5.0f, 10.0f);

            // The integer range picks one of mSound 9 to 11, so mSound needs at least twelve
            // clips.
            mSfx.clip = mSound[Random.Range(9, 12)];
            mSfx.Play();
        }
    }

    public void SetSfx(int indexSfx)
    {
        mSfx.clip = mSound[indexSfx];
        mSfx.Play();
    }

}
