using UnityEngine;

/// <summary>
/// A scene-found singleton; all effects play at a volume that is 0 when SFX are off or a phase has
/// ended.
/// </summary>
public class AudioHolder_CSharp : MonoBehaviour
{
    //PRIVATE FIELDS
    //Making it a singleton class
    private static AudioHolder_CSharp instance;

    //Wall explosion FX
    public AudioClip wallExplosion;

    //Wall trigger FX
    public AudioClip wallTrigger;

    //Barrel explosion FX
    public AudioClip barrelExplosion;

    //Drone spawn FX
    public AudioClip droneSpawn;

    //GUI touch FX
    public AudioClip guiTouch;

    //Bike acceleration FX
    public AudioClip boost;

    //Bike breaking FX
    public AudioClip brake;

    //Bike dissolving in acid FX
    public AudioClip acid;

	//Bike on Mplatform FX
	public AudioClip mplatform;

	//Bike hitting two empty oil barrels
	public AudioClip busters;

	//Accleltron Wall hit FX
	public AudioClip accelWall;
    
    //Phase end FX
    public AudioClip phaseEndMusic;

    //An Array for storing SFX Background Music
    public AudioClip[] backgroundMusic;

    /// <summary>
    /// Base effect volume; the play methods scale it by up to 4.
    /// </summary>
    private float volume;

    //Let's make the audiosource a singleton
    private AudioHolder_CSharp() { }

    /// <summary>
    /// Returns null if no AudioHolder exists in the scene.
    /// </summary>
    public static AudioHolder_CSharp Instance
    {
        get
        {
            //If no instance is stored yet
            if (instance == null)
            {
                //Find the one in the scene
                instance = FindObjectOfType(typeof(AudioHolder_CSharp)) as AudioHolder_CSharp;
            }

            //Return the one instance
            return instance;
        }
    }

    // Use this for initialization
    void Start()
    {
        volume = 0.1f;
    }

    // Update is called once per frame
    void Update()
    {
        CheckForSFX();
    }

    //Toggle for SFX from level manager
    void CheckForSFX()
    {
        // LevelManager must exist, since this runs every frame.
        if (LevelManager_CSharp.Instance.GetSFX() == 0 || LevelManager_CSharp.Instance.GetPhaseEnd())
        {
            volume = 0;
        }

        else
        {
            volume = 0.1f;
        }
    }

    //Wall explosion FX
    public void WallExplosion(Vector3 position)
    {
        AudioSource.PlayClipAtPoint(wallExplosion, position, volume);
    }

    //WallTrigger FX
    public void WallTrigger(Vector3 position)
    {
        AudioSource.PlayClipAtPoint(wallTrigger, position, volume * 2);
    }

    //Barrel explosion FX
    public void BarrelExplosion(Vector3 position)
    {
        AudioSource.PlayClipAtPoint(barrelExplosion, position, volume);
    }

    //Drone spawn FX
    public void SpawnDrone(Vector3 position)
    {
        AudioSource.PlayClipAtPoint(droneSpawn, position, volume * 3);
    }

    //GUI touch FX
    public void GUITouch()
    {
        // Needs a camera tagged MainCamera, or this call throws.
        AudioSource.PlayClipAtPoint(guiTouch, Camera.main.transform.position, volume * 4); 
    }

    //Generic function for the volume controller of the phase end FX
	void PhaseStartAndEnd()
    {
		// Sets the global listener volume, which affects every sound, not just effects.
		if(!LevelManager_CSharp.Instance.GetLevelStart())
        {
            AudioListener.volume = 0;
        }

		else
        {
            AudioListener.volume = 1;
        }
    }

	//Accessor methods
	public float GetFXVolume()
    {
		return volume;
    }
}
