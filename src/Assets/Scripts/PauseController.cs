/*
 * Controls the start, pause and end flow through Time.timeScale. Play is frozen until Escape
 * dismisses the start panel, after which Escape toggles pause. FinalOn, called by GameManager's
 * end check or the P key, freezes the game for the final panel, and Escape then returns to Menu.
 * The coroutines use real-time waits because game time is stopped while they run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseController : MonoBehaviour
{   

    /// <summary>
    /// Static flags that other scripts can read. Start resets them each time the scene loads.
    /// </summary>
    public static bool pause;
    public bool start;
    public static bool final;
    public GameObject PausePanel;
    public GameObject StartPanel;    
    public Animator startAnim;

    public GameObject Grid;
    public Animator FinalPanel;
    public Animator panelAnim;

    
    void Start()
    {  
        start = true;
        final = false;
        pause = false;
        Time.timeScale = 0;
        PausePanel.SetActive(false);
    }

    void Update()
    {
        // Escape starts the game while the start panel is up and leaves to Menu once the final
        // panel is shown. Otherwise it pauses or resumes.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(!start)
            {
                if(final)
                {
                    FinalOut();
                }
                else if(pause)
                    Resume();
                else
                    Pause();
            }
            else
            {
                StartGame();
            }
        }

        if(Input.GetKeyDown(KeyCode.P))
        {
            FinalOn();
        }
    }

    void StartGame()
    {
        GetSfx();

        startAnim.SetTrigger("start");
        StartCoroutine(WaitForStartPanel());
        
    }

    void Resume()
    {
        GetSfx();
        PausePanel.SetActive(false);
        Grid.SetActive(true);
        Time.timeScale = 1;
        pause = false;
    }
    
    void Pause()
    {
        GetSfx();
        PausePanel.SetActive(true);        
        Grid.SetActive(false);
        Time.timeScale = 0;
        pause = true;
    }

    public void FinalOn()
    {
        final = true;
        Time.timeScale = 0;
        FinalPanel.SetTrigger("start");  
    }

    void FinalOut()
    {
        panelAnim.SetTrigger("out"); 
        final = false;
        StartCoroutine(WaitForChange("Menu"));
    }

    IEnumerator WaitForStartPanel()
    {
        // Real-time wait, because timeScale is still 0 here and a scaled wait would not advance.
        yield return new WaitForSecondsRealtime(1);
        start = false;
        StartPanel.SetActive(false);
        Time.timeScale = 1;
    }

    IEnumerator WaitForChange(string level_name)
    {
        yield return new WaitForSecondsRealtime(1);
        start = false;
        // Time is restored before loading so the next scene doesn't start frozen.
        Time.timeScale = 1;
        SceneManager.LoadScene(level_name);    
    }

    void GetSfx()
    {
        MusicManager.mInstance.SetSfx(0);
    }
}
