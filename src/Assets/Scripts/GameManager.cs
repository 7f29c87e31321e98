/*
 * Runs the game session as a single persistent instance. It counts food and deaths, spawns creeps
 * on a timer and keeps the list of living creeps. Each frame, a right click inside the limits
 * sends the selected creep to the clicked cell, and then the spawner, the HUD and the end check
 * run. Creeps report their selection and death back through SetHudCreep and RemoveCreep, and the
 * HUD buttons feed or rest the selected creep. Reaching three deaths or ten creeps calls
 * PauseController to show the final panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Static access point used by creeps, the background and the buttons. A second instance
    /// destroys its own object in Awake.
    /// </summary>
    public static GameManager instancia;
    int alimento, muertes, graduados;
    float spawnTimer;
    PauseController pController;

    /// <summary>
    /// The creep shown on the HUD and the target of commands. Null means no creep is selected.
    /// </summary>
    Creep hudCreep;
    List <Creep> listaCreeps;
    
    public float SpawnDelay;
    public Creep[] modeloCreep;
    public Animator hudAnim;
    public Animator buttonAnim;
    public Animator avatarAnim;

    [Header("HUD")]
    public Text FP_Vivos;
    public Text FP_NoVivos;
    
    [Header("HUD")]
    public Slider HUD_Health;
    public Slider HUD_Hunger;
    public Slider HUD_Energy;
    public Text HUD_dias;
    public Text HUD_Fruits;
    public Text HUD_Deads;
    public bool isStart;

    [Header("Limits")]
    public float min_x = -2.5f;
    public float min_y = -2.5f;
    public float max_x = 2.5f;
    public float max_y = 2.5f;
    public float space = 1f;
    
    void Awake()
    {
        if (instancia != null)
            Destroy(this.gameObject);
        else
        {   
            DontDestroyOnLoad(this.gameObject);
            instancia = this;
        }

        listaCreeps = new List<Creep>();
        pController = GetComponent<PauseController>();
    }
    
    void ConfigGame()
    {
        alimento = 40;
        muertes = 0;
        graduados = 0;
    }

    // Start is called before the first frame update
    void Start()
    {
        ConfigGame();

        
        SpawnNewCreep(0);
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonDown(1))
        {   
            //Toma la posicion del raton en Pixeles!! y la convierte a Unidades de Unity
            Vector3 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Replaces the camera's depth with this object's z. The bounds check below is strict,
            // so clicks exactly on an edge are ignored.
            target.z = transform.position.z;

            if (target.x > min_x && target.x < max_x && target.y > min_y && target.y < max_y)
            {
                if(hudCreep != null)
                {
                    hudCreep.MoveTo(RePosition(target));
                    Debug.Log("Moviendo hacia " +  hudCreep.targetPosition);
                }
                else
                    Debug.Log(RePosition(target));
            }
        }
        UpdateSpawner(Time.deltaTime);
        UpdateHUD();
        ActualizaCondiciones();
    }

    void UpdateSpawner(float dt)
    {
        spawnTimer += dt;

        if(spawnTimer >= SpawnDelay)
        {
            // Subtracting rather than zeroing keeps the leftover time, so spawns stay on a steady
            // SpawnDelay rhythm.
            spawnTimer -= SpawnDelay;
            // Integer Random.Range excludes 3 and gives 0 to 2, so modeloCreep needs at least
            // three prefabs.
            SpawnNewCreep(Random.Range(0,3));
        }
    }

    void SpawnNewCreep(int tipo)
    {
        listaCreeps.Add(Instantiate(modeloCreep[tipo]));
    }
    
    /// <summary>
    /// Snaps a point to the centre of its grid cell. With min_x -2.5 and space 1, x = 0.3 falls in
    /// the cell (-0.5, 0.5) and becomes 0.0. A point exactly on a cell edge matches no cell on that
    /// axis and keeps its value.
    /// </summary>
    public Vector3 RePosition(Vector3 target)
    {
        for (float x = min_x; x < max_x+1; x++)
        {
            if (target.x > x && target.x < (x + space))
            {
                
                target.x = x + (space/2);
                break;
            }
        }

        for (float y = min_y; y < max_y + 1; y++)
        {
            if (target.y > y && target.y < (y + space))
            {
                target.y = y + (space / 2);
                break;
            }
        }
        return target;
    }

    public void SetHudCreep(Creep trg)
    {
        hudCreep = trg;
    }
    
    public void ShowCreepStats()
    {    
        // isStart keeps repeated selections from retriggering the start animations, and
        // HideCreepStats does the same for the out animations.
        if(!isStart)
        {   
            hudAnim.SetBool("isStart", isStart);
            isStart = true;
            hudAnim.SetTrigger("start"); 
            buttonAnim.SetTrigger("start");
        }     
    }

    public void HideCreepStats()
    {
        if(isStart)
        {
            hudAnim.SetBool("isStart", isStart);
            isStart = false;
            hudAnim.SetTrigger("out");
            buttonAnim.SetTrigger("out");
        }
    }

    void UpdateHUD()
    {   
        HUD_Fruits.text = alimento.ToString();
        HUD_Deads.text = muertes.ToString();
        FP_NoVivos.text = muertes.ToString();
        FP_Vivos.text = listaCreeps.Count.ToString();

        //Update Hud
        if(hudCreep != null)
        {
            switch(hudCreep.GetCreepType())
            {
                case TipoCreep.Blue:
                    avatarAnim.SetTrigger("blue");
                    break;
                case TipoCreep.Red:
                    avatarAnim.SetTrigger("red");
                    break;
                case TipoCreep.Yellow:
                    avatarAnim.SetTrigger("yellow");
                    break;
            }
            
            HUD_Health.value = hudCreep.GetSalud();
            HUD_Hunger.value = hudCreep.GetHambre();
            HUD_Energy.value = hudCreep.GetEnergia();
            
            // Integer division, so 25 seconds alive shows as 2 days.
            HUD_dias.text = (hudCreep.GetNumberDays()/10).ToString();
        }
        else
        {
            // With no selection this runs every frame, but it does nothing once isStart is false.
            HideCreepStats();
        }
    }
    
    public void FeedHudCreep()
    {
        // Food is spent only when hunger is below 95. Otherwise a different sound plays and
        // nothing changes.
        if(hudCreep.GetHambre() < 95)
        {
            hudCreep.Alimentar(20);
            alimento--;
            MusicManager.mInstance.SetSfx(3);
        }
        else
        {
            MusicManager.mInstance.SetSfx(2);
        }
    }

    public void RestHudCreep()
    {
        // Sleep is allowed only below 75 energy. Otherwise only a different sound plays.
        if(hudCreep.GetEnergia() < 75)
        {   
            MusicManager.mInstance.SetSfx(8);
            hudCreep.Descanzar();
        }
        else
        {
            MusicManager.mInstance.SetSfx(2);
        }
    }

     public void RemoveCreep(Creep individuo)
    {
        muertes ++;
        // Every creep removed here counts as a death, which the end condition reads.
        listaCreeps.Remove(individuo); 
    }

    public void ActualizaCondiciones()
    {
        // Checked every frame. The game ends on three deaths or a population of ten.
        if (muertes >= 3 || listaCreeps.Count >= 10)
            pController.FinalOn();
    }
}
