/*
 * Draws the main menu with Unity's immediate-mode GUI and switches between three screens: the main
 * buttons, audio settings and a how-to-play page. Two flags choose the screen, and Update and
 * OnGUI read them every frame. Start must run first. It lays out every button as a fraction of the
 * screen size and finds the music and sound-effect objects by tag. The audio screen then turns
 * their AudioSource components on and off.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
		
		Rect startGameBtn;
		Rect morebtn;
		Rect howToPlayBtn;
		Rect audioBtn;
		Rect exitBtn;
		
		Rect musicBtn;
		Rect sfxBtn;
		Rect backBtn;
		Rect musicLbl;
		Rect sfxLbl;
		
		Rect howToPlayBackBtn;
		
		float halfWidth;
		float quarterHeight;
		
		bool isAudioBtnSelected;
		bool howtoPlaySelected;
		public GUIStyle guiStyle;
		
		string musicTXT;
		string sfxTXT;
		
		GameObject bgSound;
		GameObject slapSound;
		GameObject climaxSound;
		
		public GameObject background;
		public Texture howTexture;
		public Texture menuTexture;
		
	void Start(){
			
		NeocortexData.Neocortex.onMainMenuG(NeocortexData.Neocortex.AdPlacement.Default);	
				
		Debug.Log(Screen.width);
		Debug.Log(Screen.height);
		
		bgSound = GameObject.FindWithTag("BGSOUND");
		slapSound = GameObject.FindGameObjectWithTag("SLAP");
		climaxSound = GameObject.FindGameObjectWithTag("CLIMAX");
		
		// The font scales with screen width, so a 1280-wide screen gives size 51.
		guiStyle.fontSize = Screen.width/25;
		
		halfWidth = Screen.width/2;
		quarterHeight = Screen.height/4;

		// Positions are fractions of the screen: with a 1280x720 screen, halfWidth is 640 and
		// quarterHeight is 180, so this button sits at x 960, y 135, size 213x90.
		startGameBtn = new Rect(6f * halfWidth / 4, 3 * quarterHeight / 4, halfWidth / 3, quarterHeight / 2);
		howToPlayBtn = new Rect(6f * halfWidth / 4, 5 * quarterHeight / 4, halfWidth / 3, quarterHeight / 2);
		audioBtn = new Rect(6f * halfWidth / 4, 7 * quarterHeight / 4, halfWidth / 3, quarterHeight / 2);
		morebtn = new Rect(6f * halfWidth / 4, 9 * quarterHeight / 4, halfWidth / 3, quarterHeight / 2);
		exitBtn = new Rect(6f * halfWidth / 4, 11 * quarterHeight / 4, halfWidth / 3, quarterHeight / 2);
			
		musicBtn = new Rect(6f * halfWidth / 4, 6 * quarterHeight / 4, halfWidth / 3, quarterHeight / 2);
		sfxBtn = new Rect(6f * halfWidth / 4, 9 * quarterHeight / 4, halfWidth / 3, quarterHeight / 2);
		backBtn = new Rect(6f * halfWidth / 4, 12 * quarterHeight / 4, halfWidth / 3, quarterHeight / 2);
		
		howToPlayBackBtn =new Rect(6.5f * halfWidth / 4, 12 * quarterHeight / 4, halfWidth / 3, quarterHeight / 2);
        
		musicLbl = new Rect(5f * halfWidth / 4, 6 * quarterHeight / 4, halfWidth / 3, quarterHeight / 2);
		sfxLbl = new Rect(5f * halfWidth / 4, 9 * quarterHeight / 4, halfWidth / 3, quarterHeight / 2);


		// The button text names what a press will do: "Off" while the source is enabled and "On"
		// while it is disabled.
		if(bgSound.audio.enabled)
			musicTXT = "Off";
		else if (bgSound.audio.enabled == false)
			musicTXT = "On";
		
		// Only the slap sound's state sets the SFX label. The climax sound is not read here; OnGUI
		// just sets it along with the slap sound.
		if(slapSound.audio.enabled)
			sfxTXT = "Off";
		else if (slapSound.audio.enabled == false)
			sfxTXT = "On";

		
	}
	void Update(){
	
		// Escape quits from the main buttons. On either sub-screen it reloads the MainMenu scene
		// instead, which brings back a fresh menu with both flags false.
		if (Input.GetKeyDown(KeyCode.Escape) == true && isAudioBtnSelected == false && howtoPlaySelected == false ) 
		{
			Application.Quit();
		}
		else if(Input.GetKeyDown(KeyCode.Escape) == true)
		{
			if(isAudioBtnSelected == true || howtoPlaySelected == true)
				Application.LoadLevel("MainMenu");																					
		}
	}
	
	void OnGUI () {
		
			// Both flags are set only from the main buttons, so at most one sub-screen is opened
			// at a time.
			if(isAudioBtnSelected == false && howtoPlaySelected ==  false)
			{				
				if(GUI.Button(startGameBtn, "Start Game", guiStyle))  
				{
					NeocortexData.Neocortex.onLevelsMenuG(NeocortexData.Neocortex.AdPlacement.Default);
					Application.LoadLevel("Scene01");
				}
												
				if(GUI.Button(howToPlayBtn, "How To Play", guiStyle)) 
				{
						NeocortexData.Neocortex.onCustomEventG("OnCustomHelpScreen", NeocortexData.Neocortex.AdPlacement.Default);
						howtoPlaySelected = true;
				}
				
			if(GUI.Button(audioBtn, "Audio", guiStyle))
			{
					NeocortexData.Neocortex.onCustomEventG("OnCustomSettings", NeocortexData.Neocortex.AdPlacement.Default);
					isAudioBtnSelected = true;
			}
				
			if(GUI.Button(morebtn, "More", guiStyle))
			{
					NeocortexData.Neocortex.showMoreAppsG();
			}
				
			if(GUI.Button(exitBtn, "Exit", guiStyle))		{ Application.Quit(); }
			
			}
		
			if(isAudioBtnSelected == true && howtoPlaySelected ==  false)
			{
			
			GUI.Label(musicLbl, "Music", guiStyle);
			GUI.Label(sfxLbl, "SFX", guiStyle);

			
				// The label check and the enabled state change together, so each press flips both.
				// When music is switched back on, Play is called so it starts again.
				if(GUI.Button(musicBtn, musicTXT, guiStyle))		
				{ 
					if(musicTXT == "Off")
					{ 
						bgSound.audio.enabled = false;
						musicTXT = "On";
					}
					
					else if(musicTXT == "On")
					 { 
						bgSound.audio.enabled = true;
						bgSound.audio.Play();
						musicTXT = "Off";
						}
								
				}
				
				// One SFX toggle covers both the slap and climax sources, keyed on the shared
				// sfxTXT label.
				if(GUI.Button(sfxBtn, sfxTXT, guiStyle))
				{ 
						if(sfxTXT == "Off")
					{ 
						slapSound.audio.enabled = false;
						climaxSound.audio.enabled = false;
						sfxTXT = "On";
					}
					
					else if(sfxTXT == "On")
					 { 
						 slapSound.audio.enabled = true;
						 climaxSound.audio.enabled = true;
						sfxTXT = "Off";
						}				
				}
				
				// Back only clears the flag; any audio changes stay on the sound objects.
				if(GUI.Button(backBtn, "Back", guiStyle)) { isAudioBtnSelected = false; }
			}

		if(howtoPlaySelected == true)
		{
			// The help texture is assigned every frame while this screen shows. Back puts the menu
			// texture back in the same frame that it clears the flag.
			background.guiTexture.texture = howTexture;
			if(GUI.Button(howToPlayBackBtn, "Back", guiStyle))
			{
					howtoPlaySelected = false;
					background.guiTexture.texture = menuTexture;
			}
		}
				
	}
}
