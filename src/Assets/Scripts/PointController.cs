/*
 * A marker that removes itself on the next right click.
 */
using UnityEngine;

public class PointController : MonoBehaviour
{
   void Update()
    {
       if(Input.GetMouseButtonDown(1))
        {
           Destroy(this.gameObject);
        }
    }
}
