/*
 * Plays the startup splash sequence: a company logo fades in on white, then a game logo on black
 * with background music starts, then the scene polls ncObj.isHttpDone() before loading MainMenu.
 * Awake caches the Neocortex instance before Start runs the coroutine. The three sound objects
 * outlive the scene change.
 */
using UnityEngine;
using System.Collections;

public class SplashScreens : MonoBehaviour {
	
	public GameObject		companyLogo;
	public GameObject		gameLogo;
	public GameObject		BGSound;
	public GameObject		SlapSound;
	public GameObject		ClimaxSound;
	private bool			isAd;
	private NeocortexData.Neocortex ncObj;


	void Start () {
		// Kept across level loads so these sounds can keep playing after MainMenu loads.
		DontDestroyOnLoad(BGSound);
		DontDestroyOnLoad(SlapSound);
		DontDestroyOnLoad(ClimaxSound);

		iTween.CameraFadeAdd();

		StartCoroutine(SwitchSplashScreen());
	}

	void Awake(){
		ncObj = NeocortexData.Neocortex.getInstance ();
	}

	IEnumerator SwitchSplashScreen () {
		yield return 0;										//to make sure all iTween variables are initialized

		//SHOW COMPANY LOGO
		companyLogo.transform.position = new Vector3 (0.5f, 0.5f, 0);
		Camera.main.backgroundColor = Color.white;
		iTween.CameraFadeFrom(1.0f, 0.3f);
		yield return new WaitForSeconds(5f);
		
		iTween.CameraFadeTo(1.0f, 3.0f);
		// Waits only 2 of the 3 fade seconds before swapping to the game logo.
		yield return new WaitForSeconds(2f);
		
		//SHOW GAME LOGO
		companyLogo.transform.position = new Vector3 (0.5f, 1.5f, 0);
		Camera.main.backgroundColor = Color.black;
		iTween.CameraFadeDestroy();
		
		BGSound.audio.Play();
		yield return new WaitForSeconds(1f);

		iTween.CameraFadeAdd();

		gameLogo.transform.position = new Vector3 (0.5f, 0.5f, 0);
		iTween.CameraFadeFrom(1.0f, 1f);
		yield return new WaitForSeconds(4f);

		iTween.CameraFadeAdd();
		
		iTween.CameraFadeTo(1.0f, 3.0f);
		yield return new WaitForSeconds(2f);

		isAd = true;
		// Checks every 0.5 s and loops forever if isHttpDone never returns true.
		while (true) {
			bool isLoaded = ncObj.isHttpDone();
							
			if(isLoaded){
				Application.LoadLevel("MainMenu");
				break;

			}
			
			yield return new WaitForSeconds(0.5f);
		}
	}

	void Update () {

	}
}
