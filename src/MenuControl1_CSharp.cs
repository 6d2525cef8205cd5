/*
 * Tints its material green on hover and white on exit. On mouse release it quits the application
 * when isQuit is set, and otherwise loads scene index 2.
 */
using UnityEngine;

public class MenuControl1_CSharp : MonoBehaviour
{
    public bool isQuit;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseEnter()
    {
        renderer.material.color = Color.green;
    }

    void OnMouseExit()
    {
        renderer.material.color = Color.white;
    }

    void OnMouseUp()
    {

        if (isQuit)
        {

            Application.Quit();
        }
        else
        {
            Application.LoadLevel(2);
        }


    }
}
