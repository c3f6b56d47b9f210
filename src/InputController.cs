/*
 * Quits the application on the frame the Escape key is released; Start does nothing.
 */
using UnityEngine;

public class InputController : Singleton<InputController>
{
    public static RaycastHit hit;

    public static Ray ray;

    void Start()
    {
    }


    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
