/*
 * Runs on a loading screen. When isMainLoading is set, it switches to gameplay state and loads the
 * gameplay scene asynchronously with activation held back, while Update mirrors load progress onto
 * the slider.
 */
using UnityEngine;
using System.Collections;

public class LoadingLevelScript : MonoBehaviour {

	public bool isMainLoading;

	private AsyncOperation async;
	public UISlider loadingBar;

	// Use this for initialization
	void Start () {
		if(isMainLoading)
		{
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.GAMEPLAYSOUND, GameManager.GameState.GAMEPLAY);
            StartCoroutine(StartSceneLoad());
		}

        if (PlayerCapacityController.CapacityList != null)
        {
            PlayerCapacityController.CapacityList.Clear();
        }
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MissionStart:Mission"+UserPrefs.currentMissionNo);
    }

	// Update is called once per frame
	void Update () {

		// There is nothing to show until StartSceneLoad has started a load.
		if(async == null)
		{
			return;
		}
		loadingBar.value = async.progress;
		// With activation held back, progress stops at 0.9, so that value, not 1, releases the
		// scene.
		if(async.progress>=0.9f)
		{
			async.allowSceneActivation = true;
		}
	}

	IEnumerator StartSceneLoad()
	{
		async = Application.LoadLevelAsync("ZombieShooting_F");
		if(async != null)
		{
		async.allowSceneActivation = false;
		}
		yield return async; 
	}//	END StartSceneLoad.	
}//	END Class.
