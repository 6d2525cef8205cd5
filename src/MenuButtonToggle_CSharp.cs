/*
 * Finds its mission and intro text children and the sibling Menu Layer, then starts in intro mode.
 * Each frame it keeps the two mode flags from both being true, with mission taking precedence.
 */
using UnityEngine;

public class MenuButtonToggle_CSharp : MonoBehaviour
{
    private Transform missionButton;
    private Transform introButton;
    private Transform menuLayer;

    private bool bIsMission;
    private bool bIsIntro;

    private void Start()
    {
        missionButton = transform.FindChild("Mission Button Text").transform;
        introButton = transform.FindChild("Intro Button Text").transform;
        menuLayer = transform.parent.FindChild("Menu Layer").transform;

        bIsMission = false;
        bIsIntro = true;
    }

    private void Update()
    {
        if (bIsMission == true)
        {
            bIsIntro = false;
        }
        else if (bIsIntro == true)
        {
            bIsMission = false;
        }
    }
}
