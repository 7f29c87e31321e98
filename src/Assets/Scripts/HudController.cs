/*
 * Menu buttons. Each one plays sound 0. Changing scene or quitting first hides pAnim and triggers
 * the panel's out animation, then waits one second in a coroutine before acting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HudController : MonoBehaviour
{
    public Animator panelAnim;
    public GameObject PanelCredits;
    public GameObject pAnim;

    public float timeForChange = 1.0f;

    
    // Start is called before the first frame update
    void Start()
    {
        // The credits panel starts hidden and is toggled by PaneCredits.
        PanelCredits.SetActive(false);
    }

    public void PaneCredits(bool flag)
    {   
        GetSfx();
        PanelCredits.SetActive(flag);
    }
    
    public void ChangeScene(string scene)
    {   
        GetSfx();
        pAnim.SetActive(false);
        panelAnim.SetTrigger("out"); 
        StartCoroutine(WaitForChange(scene)); 
        
    }

    public void ExitGame()
    {
        GetSfx();
        pAnim.SetActive(false);
        panelAnim.SetTrigger("out");
        StartCoroutine(WaitForExit()); 
        
    }

    IEnumerator WaitForChange(string level_name)
    {
        // Scaled-time wait that gives the out animation one second before the scene loads.
        yield return new WaitForSeconds(1.0f);
        SceneManager.LoadScene(level_name);    
    }

    IEnumerator WaitForExit()
    {
        yield return new WaitForSeconds(1.0f);    
        Application.Quit();

    }

    void GetSfx()
    {
        MusicManager.mInstance.SetSfx(0);
    }
}
