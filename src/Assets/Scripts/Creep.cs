/*
 * Simulates one slime on the grid. Each frame its hunger, energy and health decay, and then a
 * state machine moves it, lets it sleep or plays out its death. Hunger or energy at or below their
 * thresholds drain health faster. Health at or below its threshold starts dying, and after a
 * two-second delay the creep is removed from GameManager and destroyed. GameManager drives it from
 * outside: a click selects it for the HUD, a right click calls MoveTo, and the feed and rest
 * buttons call Alimentar and Descanzar. Moving, feeding or resting marks it as interacting, which
 * restarts the idle timer before it wanders to a random snapped cell on its own.
 */
using UnityEngine;

public enum TipoCreep {Blue, Red, Yellow}
public enum EstadoCreep {Idle, Moviendo, Durmiendo ,Muriendo, Muerto}
public enum AnimacionCreep {Idle, Moviendo, Muerto}

public class Creep : MonoBehaviour
{
    /// <summary>
    /// Logical position. The Moviendo state steps it and copies it to transform.position, so moves
    /// start from here, not from the transform.
    /// </summary>
    public Vector3 mPosition;
    public Vector3 targetPosition;
    /// <summary>
    /// Unit vector toward the target, fed to the animator each frame to choose the facing.
    /// </summary>
    public Vector3 mDirection;
    
    public TipoCreep mType;
    EstadoCreep mState;
    AnimacionCreep mAnimation;
    
    float mSalud;
    float mHambre;
    float mEnergia;
    float tiempoVida;
    float tiempoIdle;

    /// <summary>
    /// Seconds spent in Muriendo before the creep becomes Muerto. It is only set in Awake, so it
    /// counts down once.
    /// </summary>
    float DyingDelay;

    /// <summary>
    /// Health at or below this value starts dying at once (see ActualizaSalud). The hunger and
    /// energy thresholds instead start an extra health drain.
    /// </summary>
    public int HumbralDeSalud;
    public int HumbralDeHambre;
    public int HumbralDeEnergia;

    [Header("Speed")]
    [Range(0f, 8f)]
    public float speed;

    [Header("Paciencia")]
    [Range(0f, 120f)]
    public float pacience;
    
    Animator pAnimator;
    bool flipping;

    /// <summary>
    /// Set by player commands. Waiting uses it to restart the idle countdown.
    /// </summary>
    bool interacting;  

    void Awake()
    {
        mState = EstadoCreep.Idle;

        mAnimation = AnimacionCreep.Idle; 

        mSalud = 100f;
        mHambre = 100f;
        mEnergia = 100f;
        DyingDelay = 2f;

        pAnimator = GetComponent<Animator>();
    }

    
    void Start()
    {
        SetRandomPosition();
    }

    // Update is called once per frame
    void Update()
    {   //Flipping Animation
        // The animator picks the facing from these values, which keep their last value after the
        // creep stops.
        pAnimator.SetFloat("coorX", mDirection.x);
        pAnimator.SetFloat("coorY", mDirection.y);

        // Decay runs before the state machine. While sleeping, energy therefore nets +9 per second
        // (+10 recovery, -1 decay).
        ActualizaHambre(Time.deltaTime);
        ActualizaEnergia(Time.deltaTime);
        ActualizaSalud(Time.deltaTime);

        ActualizaMaquinaDeEstados(Time.deltaTime);

        // Seconds alive. The HUD shows this value divided by ten as days.
        tiempoVida += Time.deltaTime;
    }

    void SetRandomPosition()
    {
        // Random point within GameManager's limits, snapped to a cell centre so the creep spawns
        // in the middle of a tile.
        mPosition = GameManager.instancia.RePosition(new Vector3( Random.Range(GameManager.instancia.min_x, GameManager.instancia.max_x), Random.Range(GameManager.instancia.min_y, GameManager.instancia.max_y), 0));
        transform.position = mPosition;
    }

    public int GetSalud()
    {
        return (int) mSalud;
    }

    public int GetHambre()
    {
        return (int) mHambre;
    }

    public int GetEnergia()
    {
        return (int) mEnergia;
    }    

    public TipoCreep GetCreepType()
    {
        return mType;
    }

    public int GetNumberDays()
    {
        return (int) tiempoVida;
    }
    
    void OnMouseDown()
    {
        GameManager.instancia.SetHudCreep(this);
        GameManager.instancia.ShowCreepStats();
         Debug.Log("Ojo, has seleccionado un Slime");
    }

    public void MoveTo(Vector3 target)
    {
        // This is flagged even when the move is refused. A command given to a sleeping creep
        // therefore still resets its idle timer once it wakes.
        interacting = true;

        if (mState != EstadoCreep.Durmiendo && mState != EstadoCreep.Muriendo)
        {
            MoveMySelf(target);
        }   
    }

    void MoveMySelf(Vector3 target)
    {
        targetPosition = target;
        // The direction is measured from the logical position. A target equal to that position
        // gives a zero vector.
        mDirection = (targetPosition - mPosition).normalized;
        Debug.Log(mDirection); 
        mState = EstadoCreep.Moviendo;
        pAnimator.SetTrigger("State_Move");
        mAnimation = AnimacionCreep.Moviendo;   

    }

    public void Alimentar(int cantidad)
    {
        
        // Hunger and health are both capped at 100. For example, hunger 85 fed 20 ends at 100, not
        // 105.
        mHambre += cantidad;
        if (mHambre >= 100)
            mHambre = 100;

        mSalud += 5;
        if (mSalud >= 100)
            mSalud = 100;

        interacting = true;
    }
    
    public void Descanzar()
    {
        // Only the state changes here. Recuperarse then runs each frame until energy reaches 100.
        mState = EstadoCreep.Durmiendo;
        interacting = true;   
    }
   
    void ActualizaHambre(float dt)
    {
        // Hunger falls by 1 per second. At or below its threshold, health loses 5 per second more,
        // and hunger is floored at 0.
        mHambre -= 1f*dt;
        if (mHambre <= HumbralDeHambre)
        {
            mSalud -= 5f*dt;

            if (mHambre <= 0)
                mHambre = 0;
        }
    }
    
    void ActualizaEnergia(float dt)
    {
        // Energy falls by 1 per second. At or below its threshold, health drains 5 per second
        // more, and if that empties health the creep starts dying here.
        mEnergia -= 1f* dt;

        if (mEnergia <= HumbralDeEnergia)
        {
            mSalud -= 5f* dt;
            if(mSalud <= 0)
            {
                mSalud = 0;
                // The state check keeps the dying trigger from firing again on later frames.
                if (mState != EstadoCreep.Muriendo && mState != EstadoCreep.Muerto)
                {
                    mState = EstadoCreep.Muriendo;
                    pAnimator.SetTrigger("State_Dyin");
                }
            }

            if (mEnergia <= 0)
                mEnergia = 0;
        }
    }
    
    void ActualizaSalud (float dt)
    {
        // Base health loss of 1 per second, on top of the hunger and energy drains.
        mSalud -= 1f*dt;

        if (mSalud <= HumbralDeSalud)
        {
            // Reaching the threshold zeroes health outright, so the HUD shows an empty bar while
            // the death plays.
            mSalud = 0;
            if (mState != EstadoCreep.Muriendo && mState != EstadoCreep.Muerto)
                {
                    mState = EstadoCreep.Muriendo;
                    pAnimator.SetTrigger("State_Dyin");
                    MusicManager.mInstance.SetSfx(4);
                }
        }
    }

    void Recuperarse(float dt)
    {
        // Energy rises by 10 and health by 5 per second, and full energy ends sleep. For example,
        // from energy 70 the net gain is 9 per second after decay, so the creep wakes after about
        // 3.3 s.
        mEnergia += 10f * dt;
        mSalud += 5f *dt;


        if (mEnergia >= 100f)
        {
            mEnergia = 100;
            mState = EstadoCreep.Idle;
        }

        if (mSalud >= 100f)
        {
            mSalud = 100;
        }
    }

    void ActualizaMaquinaDeEstados(float dt)
    {
        switch(mState)
        {
            case EstadoCreep.Idle:
                Waiting(Time.deltaTime);
                break;

            case EstadoCreep.Moviendo:
                // Moves at most speed*dt units per frame and never overshoots the target.
                mPosition = Vector3.MoveTowards(mPosition, targetPosition, speed * Time.deltaTime);
                transform.position = mPosition;

                // Within 0.025 units it snaps exactly onto the target and returns to Idle.
                if((mPosition - targetPosition).magnitude <= 0.025f)
                {
                    mPosition = targetPosition;
                    mState = EstadoCreep.Idle;
                    pAnimator.SetTrigger("State_Idle");
                    mAnimation = AnimacionCreep.Idle;   
                }
                break;

            case EstadoCreep.Durmiendo:
                Recuperarse(dt);
                break;

            case EstadoCreep.Muriendo:

                // Muerto is reached after DyingDelay seconds in this state (2 by default), which
                // gives the dying animation time to play.
                DyingDelay -= dt;

                if (DyingDelay <= 0)
                {
                    mState = EstadoCreep.Muerto;
                    MusicManager.mInstance.SetSfx(1);
                }
                break;    

            case EstadoCreep.Muerto:
                // Removing the creep from the list counts one death in GameManager before the
                // object goes away.
                GameManager.instancia.RemoveCreep(this);
                Debug.Log(mState);
                Destroy(gameObject);
                break;
        }     
    }

    void ActualizarAnimaciones(float dt)
    {
        switch (mAnimation)
        {
            case AnimacionCreep.Idle:
                break;

            case AnimacionCreep.Moviendo:
                break;

            case AnimacionCreep.Muerto:
                break;

            default:
                break;
        }
    }

    void Waiting(float dt)
    {
        // A recent command restarts the idle countdown from zero.
        if(interacting == true)
        {
            tiempoIdle = 0;
            interacting = false;
        }
        
        tiempoIdle += dt;

        // After pacience seconds idle with no command, the creep picks a new random cell and
        // starts walking.
        if(tiempoIdle >= pacience )
        {
            tiempoIdle = 0;
            DoRandomStuff();
        }
    }

    void DoRandomStuff()
    {
        MoveMySelf(GameManager.instancia.RePosition(new Vector3( Random.Range(GameManager.instancia.min_x, GameManager.instancia.max_x), Random.Range(GameManager.instancia.min_y, GameManager.instancia.max_y), 0)));
    }
}
