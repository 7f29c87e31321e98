/*
 * Clicking the background deselects the current creep and hides its stats, unless the click landed
 * on UI.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Fondo : MonoBehaviour
{
    void OnMouseDown()
    {
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            GameManager.instancia.SetHudCreep(null);
            GameManager.instancia.HideCreepStats();  
             Debug.Log("Ojo: perdiste al personaje");
        }      
    }
    
}
