/*
 * Moves this object toward right-clicked points once it has been clicked. Each right click sets a
 * new target and drops a point marker there, and the object walks at speed until it lands exactly
 * on the target.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{   [Header("Point")]
    public GameObject point;
    
    [Header("Speed")]
    public float speed;
    
    bool movement;
    Vector3 target;
    bool select;
    [Header("Limits")]
    public float min_x = -15;
    public float min_y = -15;
    public float max_x = 15;
    public float max_y = 15;
    public float space = 1f;

    // Update is called once per frame
    void Update()
    {
        if(select)
            Movement();
    }

    public void Movement()
    {
        if(Input.GetMouseButtonDown(1))
        {   
            //Toma la posicion del raton en Pixeles!! y la convierte a Unidades de Unity
            target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            target.z = transform.position.z;
            
            // This only turns movement on, so a new click during a move just retargets.
            if(!movement)
                movement = !movement;

            Instantiate(point, target, Quaternion.identity);
            
        }

        if(movement)
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);

        // MoveTowards lands exactly on the target, so this equality ends the move.
        if(movement && transform.position == target)
        {
            movement = !movement;
        }
    }
    public void OnMouseDown()
    {
        select = true;
    }
}
