/*
 * Turns a single screen touch on a menu GUI texture into a menu action. Each frame Update asks
 * Menu_TouchMaster_CSharp whether a GUI touch is active and, if so, copies that touch and
 * hit-tests it against this texture. A touch that begins on the texture plays the touch sound and
 * tints the texture with the selected alpha. A touch that ends on it restores the unselected alpha
 * and runs the action chosen by the first set bIs flag, most of them gated by which menu page
 * Menu_GUI_Animation_CSharp reports as open. Neither branch runs while that animator reports a
 * transition.
 */
using UnityEngine;
using System.Collections;

public class Menu_GUI_TouchControl_CSharp : MonoBehaviour {

	/// <summary>
	/// Role flags are set per button instance, and CheckHit tests them in a fixed else-if order, so
	/// if several are set only the first one in that order acts.
	/// </summary>
	public bool bIsMission;
	public bool bIsSettings;
	public bool bIsPlayGame;
	public bool bIsBack;
	
	public bool bIsLevelForwardArrow;
	public bool bIsLevelBackArrow;
	
	public bool bIsPhaseBackArrow;
	public bool bIsPhaseForwardArrow;
	
	public bool bIsBridgeLevel;
	public bool bIsSewerLevel;
	
	public bool bIsCredits;
	public bool bIsCreditsBack;
	
	public bool bIsSFX1;
	public bool bIsSFX2;
	
	public bool bIsMusic1;
	public bool bIsMusic2;
	
	public bool bIsQuality1;
	public bool bIsQuality2;
	public bool bIsQuality3;
	
	private Touch currTouch;
	
	private Color selectAlpha;
	private Color unselectAlpha;
	
	private float timer;
	
	private int currLevelIndex;
	private int currPhaseIndex;
	
	private Menu_GUI_Animation_CSharp menuGUIAnimSingleton;
	private LevelManager_CSharp lvlMgrSingleton;
	private AudioHolder_CSharp audioHolderScript;
	

	
	void Start () 
	{
		// Both colours start as the same grey and differ only in alpha: 0.65 while pressed and 0.3
		// once released.
		selectAlpha = unselectAlpha = Color.grey;
		selectAlpha.a = .65f;
		unselectAlpha.a = 0.3f;
		
		// The singletons are cached once here, so CheckHit depends on Start having run before the
		// first touch is handled.
		menuGUIAnimSingleton = Menu_GUI_Animation_CSharp.Instance;
		lvlMgrSingleton = LevelManager_CSharp.Instance;
		audioHolderScript = AudioHolder_CSharp.Instance;
	}
	
	void Update()
	{
		CheckTouch();
	}
	
	void CheckTouch()
	{
		if(Menu_TouchMaster_CSharp.Instance.bIsGUITouch)
		{
			currTouch = Menu_TouchMaster_CSharp.Instance.GetCurrentTouch();
			CheckHit();
		}
	}
	
	void CheckHit()
	{
		timer = Time.deltaTime;
		
		// Only touches inside this texture's screen rect are handled; a touch in the Moved or
		// Stationary phase matches neither branch and changes nothing.
		if(guiTexture.HitTest(currTouch.position))
		{
			if(currTouch.phase == TouchPhase.Began && !menuGUIAnimSingleton.bInTransition)
			{
				audioHolderScript.GUITouch();
				guiTexture.color = selectAlpha;
			}
			else if(currTouch.phase == TouchPhase.Ended && !menuGUIAnimSingleton.bInTransition)
			{
				guiTexture.color = unselectAlpha;
				if(bIsMission)
				{
					menuGUIAnimSingleton.ActivateLevels();
				}
				else if(bIsSettings)
				{
					menuGUIAnimSingleton.ActivateSettings();
				}
				else if(bIsPlayGame)
				{
					// A phase is only playable when its index is below the unlocked count.
					if(menuGUIAnimSingleton.bAtPhases && menuGUIAnimSingleton.GetPhaseIndex() < lvlMgrSingleton.GetUnlockedPhases()){
						StartCoroutine(WaitAndExecute());
					}
				}
				else if(bIsBack)
				{
					menuGUIAnimSingleton.DeactivateMenu();
					MenuCamera_CSharp.Instance.bAtMenu = false;
					MenuCamera_CSharp.Instance.bGoStart = true;
				}
				else if(bIsLevelForwardArrow)
				{
					if(menuGUIAnimSingleton.bAtLevels){
						menuGUIAnimSingleton.ChangeLevel(true);
					}
				}
				else if(bIsLevelBackArrow)
				{
					// The level back arrow has two uses: on the levels page it steps back one
					// level, and on the phases page it returns to the levels page. It plays the
					// touch sound again here, on top of the sound played when the touch began.
					if(menuGUIAnimSingleton.bAtLevels)
						menuGUIAnimSingleton.ChangeLevel(false);
					else	if(menuGUIAnimSingleton.bAtPhases)
						menuGUIAnimSingleton.ActivateLevels();
					audioHolderScript.GUITouch();
				}
				else if(bIsBridgeLevel)
				{
					if(menuGUIAnimSingleton.bAtLevels){
						menuGUIAnimSingleton.ActivatePhases();
					}
				}
				else if(bIsSewerLevel)
				{
					if(menuGUIAnimSingleton.bAtLevels){
						menuGUIAnimSingleton.ActivatePhases();
					}
				}
				else if(bIsPhaseForwardArrow)
				{
					if(menuGUIAnimSingleton.bAtPhases){
						menuGUIAnimSingleton.ChangePhase(true);
					}
				}
				else if(bIsPhaseBackArrow)
				{
					if(menuGUIAnimSingleton.bAtPhases){
						menuGUIAnimSingleton.ChangePhase(false);
					}
				}
				else if(bIsSFX1)
				{
					if(menuGUIAnimSingleton.bAtSettings){
						// The first option of each sound pair passes 1 and the second passes 0,
						// while the three quality buttons pass 0, 1 and 2.
						lvlMgrSingleton.SetSFX(1);
						menuGUIAnimSingleton.SelectSFX();
					}
				}
				else if(bIsSFX2)
				{
					if(menuGUIAnimSingleton.bAtSettings){
						lvlMgrSingleton.SetSFX(0);
						menuGUIAnimSingleton.SelectSFX();
					}
				}
				else if(bIsMusic1)
				{
					if(menuGUIAnimSingleton.bAtSettings){
						lvlMgrSingleton.SetMusic(1);
						menuGUIAnimSingleton.SelectMusic();
					}
				}
				else if(bIsMusic2)
				{
					if(menuGUIAnimSingleton.bAtSettings){
						lvlMgrSingleton.SetMusic(0);
						menuGUIAnimSingleton.SelectMusic();
					}
				}
				else if(bIsQuality1)
				{
					if(menuGUIAnimSingleton.bAtSettings){
						lvlMgrSingleton.SetQuality(0);
						menuGUIAnimSingleton.SelectQuality();
					}
				}
				else if(bIsQuality2)
				{
					if(menuGUIAnimSingleton.bAtSettings){
						lvlMgrSingleton.SetQuality(1);
						menuGUIAnimSingleton.SelectQuality();
					}
				}
				else if(bIsQuality3)
				{
					if(menuGUIAnimSingleton.bAtSettings){
						lvlMgrSingleton.SetQuality(2);
						menuGUIAnimSingleton.SelectQuality();
					}
				}
				else if(bIsCredits)
				{
					if(menuGUIAnimSingleton.bAtSettings){
						menuGUIAnimSingleton.ActivateCredits();
						// After the credits open, the button's own alpha is set to 0, which hides
						// it until a later touch or other code sets its colour.
						Color alpha = guiTexture.color;
						alpha.a = 0;
						guiTexture.color = alpha;
					}
				}
				else if(bIsCreditsBack)
				{
					if(menuGUIAnimSingleton.bAtSettings){
						menuGUIAnimSingleton.ActivateSettings();
					}
				}
			}
		}
			
	}
	
	/// <summary>
	/// Calls IsLoadingLevel, waits two seconds, then loads scene index phase + 3. The test phase +
	/// 3 &lt;= phases + 2 holds only when phase &lt; phases: with 5 phases, index 4 loads scene 7
	/// and index 5 is refused. The phase index is read again after the wait, so a change during
	/// those two seconds selects a different scene.
	/// </summary>
	IEnumerator WaitAndExecute(){
		lvlMgrSingleton.IsLoadingLevel();
		yield return new WaitForSeconds(2f);
		if(menuGUIAnimSingleton.GetPhaseIndex() + 3 <= lvlMgrSingleton.GetPhases() + 2){
			Application.LoadLevel(menuGUIAnimSingleton.GetPhaseIndex() + 3);
		}
	}
	

}
