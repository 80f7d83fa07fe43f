/*
 * Runs a two-player, single-screen touch slap game. Start sizes every GUI texture, GUI rect and
 * button hit box from the screen size, and OnGUI collects player names and a match length. Update
 * then takes each round through four phases chosen by the flags buttonsActivated, timeRecorded and
 * gameOver: both players hold their bottom buttons until the characters walk in, a four-second
 * countdown runs, the buttons jump to random spots, and the first touch on a button wins the
 * round. Reset starts the next round while noOfMatches is above zero; after the last round a tap
 * calls ResetAll for a full rematch. The LEFT_ and RIGHT_ bounds are shared by the hit tests and
 * both reset methods, and Escape, Return or Space toggles a pause flag that halts the round phases
 * and opens a menu in OnGUI.
 */
using UnityEngine;
using NeocortexData;

public class MainScript : MonoBehaviour {
	
	/// <summary>
	/// Rounds won by each side, drawn next to the names by OnGUI. Reset keeps them across rounds;
	/// only ResetAll clears them.
	/// </summary>
	public int leftWon = 0;
	public int rightWon = 0;
	
	public GUISkin guiSkin;
	public GUIStyle guistyle;
	public Texture btnTexture;
	
	public Texture leftIdle;
	public Texture leftSlap;
	public Texture leftLost;
	
	public Texture rightIdle;
	public Texture rightSlap;
	public Texture rightLost;
	
	public GameObject Background;
	public GameObject LeftButton;
	public GameObject RightButton;
	public GameObject LeftPlayer;
	public GameObject RightPlayer;
	private Vector2 TouchPosition;
	
	private Vector2 leftPlayerPos;
	private Vector2 rightPlayerPos;
	
	/// <summary>
	/// Hit box of the left button. While players are gathering (after Start and either reset), minY
	/// is the top edge and maxY the bottom edge, so the test is maxY &lt; y &lt; minY. After the
	/// buttons move to random spots, min and max become true lower and upper bounds and the tests
	/// flip. The right box follows the same scheme and also swaps X in the gathering phase, so
	/// RIGHT_minX is its right edge.
	/// </summary>
	private float LEFT_minX;
	private float LEFT_maxX;
	private float LEFT_minY;
	private float LEFT_maxY;
	
	private float RIGHT_minX;
	private float RIGHT_maxX;
	private float RIGHT_minY;
	private float RIGHT_maxY;
	
	private bool buttonsActivated;
	/// <summary>
	/// Whole seconds left in the countdown. OnGUI draws this value while timeRecorded is set and
	/// the buttons are not yet active.
	/// </summary>
	public int time = 0;
	public bool timeRecorded = false;
	/// <summary>
	/// Time.time when the countdown started. It is overwritten with the moment of the winning slap,
	/// so the two-second wait before Reset or match completion is measured from that slap.
	/// </summary>
	private float currentTime = 0;
	
	/// <summary>
	/// Once set, two-finger frames reuse the left and right positions captured earlier instead of
	/// sorting the touches again. A single-touch frame clears it.
	/// </summary>
	private bool bothTouched;
	private bool gameOver;
	
	private float randomX;
	private float randomY;
	
	/// <summary>
	/// True once a character has reached its slapping spot. The countdown starts only when both are
	/// true.
	/// </summary>
	private bool LeftPlayerActivated;
	private bool RightPlayerActivated;
	/// <summary>
	/// Marks that this round's random button placement has already run, so it happens once per
	/// round.
	/// </summary>
	private bool ButtonsTranslated;
	
	//gui variables
	private bool matchSelected = false;
	
	//custom matches for the main game
	private int noOfMatches;
	string Name1 = "Jim";
	string Name2 = "Coby";
	private float characterWidth;
	private float characterHeight;
	private float buttonWidth;
	private float buttonHeight;
	private Vector2 leftPos;
	private Vector2 rightPos;
	private Rect btn_ONE;
	private Rect btn_TWO;
	private Rect btn_THREE;
	private Rect btn_FOUR;
	
	private float screenWidth;
	private float screenHeight;
	
	private bool customMatchSelected = false;

	private Rect window;
	
	private Rect textFieldPlayer_1;
	private Rect textFieldPlayer_2;
	private Rect labelPlayer_1;
	private Rect labelPlayer_2;
	
	//sounds
	GameObject bgSound;
	GameObject slapSound;
	GameObject climaxSound;
	
	/// <summary>
	/// Pause flag. While it is set, Update skips every round phase and OnGUI draws the Resume and
	/// MainMenu buttons.
	/// </summary>
	private bool backBtnPressed;
	private bool gameCompleted;
	/// <summary>
	/// gameCompleted is set two seconds after the last round ends. isTapped and rematch make one
	/// touch trigger exactly one ResetAll.
	/// </summary>
	private bool isTapped;
	private bool rematch;
	/// <summary>
	/// Rounds left after the first one for the chosen length, kept so ResetAll can restore
	/// noOfMatches.
	/// </summary>
	private int selectedMatches;
	
	// Use this for initialization
	void Start () {
		
		// A stored value other than 2 under "first" means no names have been saved, so the
		// defaults are written and "Hint" is set. Otherwise the saved names are loaded.
		if (PlayerPrefs.GetInt("first") != 2) {

			PlayerPrefs.SetInt("first", 2);
			PlayerPrefs.SetString ("name_1", Name1);
			PlayerPrefs.SetString ("name_2", Name2);
			PlayerPrefs.SetInt("Hint",1);
		}
		else {
			Name1 = PlayerPrefs.GetString("name_1");
			Name2 = PlayerPrefs.GetString("name_2");
		}

		Debug.Log("name 1" + PlayerPrefs.GetString("name_1"));
		Debug.Log("name 2" + PlayerPrefs.GetString("name_2"));
		Debug.Log(Time.deltaTime);
		// The sound objects are found by tag. Update checks whether slapSound's audio is enabled
		// to decide if a slap pauses the music and plays the slap.
		bgSound = GameObject.FindGameObjectWithTag("BGSOUND");
		slapSound = GameObject.FindGameObjectWithTag("SLAP");
		climaxSound = GameObject.FindGameObjectWithTag ("CLIMAX");
		
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		
		// Fonts scale with screen width. At 1000 px wide, buttons get 30, labels 50 and guistyle
		// 40.
		guiSkin.button.fontSize = (int)(screenWidth * 0.03f);
		guiSkin.label.fontSize = (int)(screenWidth * 0.05f);
		guistyle.fontSize = (int)(screenWidth / 25.0f);
		// The four menu buttons form a 2x2 grid in GUI coordinates, where y grows downward. Each
		// is a fifth of the screen in both directions and starts 30% or 55% across and 30% or 60%
		// down.
		btn_ONE = new Rect(screenWidth*0.3f, screenHeight*0.3f, screenWidth*0.2f, screenHeight*0.2f);
		btn_TWO = new Rect(screenWidth*0.55f, screenHeight*0.3f, screenWidth*0.2f, screenHeight*0.2f);
		btn_THREE = new Rect(screenWidth*0.3f, screenHeight*0.6f, screenWidth*0.2f, screenHeight*0.2f);
		btn_FOUR = new Rect(screenWidth*0.55f, screenHeight*0.6f, screenWidth*0.2f, screenHeight*0.2f);
		
		labelPlayer_1 = new Rect(screenWidth/2 - screenWidth/3.0f, screenHeight*0.05f, screenWidth*0.2f, screenHeight*0.2f);
		labelPlayer_2 = new Rect(screenWidth/2 + screenWidth/3.0f - labelPlayer_1.width, screenHeight*0.025f, screenWidth*0.2f, screenHeight*0.2f);
		
		textFieldPlayer_1 = new Rect(screenWidth/2 - screenWidth/3.0f, screenHeight*0.1f, screenWidth*0.2f, screenHeight*0.2f);
		textFieldPlayer_2 = new Rect(screenWidth/2 + screenWidth/3.0f - labelPlayer_1.width, screenHeight*0.1f, screenWidth*0.2f, screenHeight*0.2f);
		
		window = new Rect(screenWidth*0.3f, screenHeight*0.3f, screenWidth*0.55f, screenHeight*0.5f);
		
		// This is integer division, so a 600 px tall screen gives a size of 300.
		camera.orthographicSize = Screen.height/2;
		
		characterWidth = screenWidth*0.2f;
		characterHeight = screenHeight*0.5f;
		
		buttonWidth = screenWidth*0.15f;
		buttonHeight = screenHeight*0.15f;
		
		// Characters start off screen: the left one a full character width past the left edge, the
		// right one just past the right edge. The left sprite stays 0.6 character widths wide
		// until it slaps.
		leftPos = new Vector2(-characterWidth, screenHeight*0.125f);
		rightPos = new Vector2(screenWidth, screenHeight*0.125f);
		
		Background.guiTexture.pixelInset = new Rect(0, 0, screenWidth, screenHeight);
		// GUITexture insets use pixel coordinates with y growing upward. At 1000x600 the buttons
		// are 150x90, and the left one covers x 100 to 250 and y 450 to 540.
		LeftButton.guiTexture.pixelInset = new Rect(screenWidth*0.1f, screenHeight*0.9f-buttonHeight, buttonWidth, buttonHeight);
		RightButton.guiTexture.pixelInset = new Rect(screenWidth*0.9f-buttonWidth, screenHeight*0.9f-buttonHeight, buttonWidth, buttonHeight);
		LeftPlayer.guiTexture.pixelInset = new Rect(leftPos.x, leftPos.y, characterWidth*0.6f, characterHeight);
		RightPlayer.guiTexture.pixelInset = new Rect(rightPos.x, rightPos.y, characterWidth, characterHeight);
		
		// These bounds match the rects above in the inverted gathering form. At 1000x600,
		// LEFT_minY 540 is the top, LEFT_maxY 450 the bottom, RIGHT_minX 900 the right edge and
		// RIGHT_maxX 750 the left edge.
		LEFT_minX = screenWidth*0.1f;
		LEFT_maxX = LEFT_minX + buttonWidth;
		LEFT_minY = screenHeight*0.9f;
		LEFT_maxY = LEFT_minY - buttonHeight;
		
		RIGHT_minX = screenWidth*0.9f;
		RIGHT_maxX = RIGHT_minX - buttonWidth;
		RIGHT_minY = LEFT_minY;
		RIGHT_maxY = LEFT_maxY;
	}
	
	// Update is called once per frame
	void Update () {
		
		// After the last round, the first new touch queues a rematch. isTapped stops further
		// touches from queuing another before ResetAll clears it.
		if (gameCompleted && isTapped == false) {
			if (Input.touchCount > 0) {
				if (Input.GetTouch (0).phase == TouchPhase.Began) {
					isTapped = true;
					rematch = true;
				}
			}
		}
		if (rematch == true) {
			ResetAll();
			rematch = false;
		}
		
		// The return makes these two blocks act as a toggle. Without it, the second block would
		// clear the flag in the same frame that set it.
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space)) {
			if (backBtnPressed == false){
				backBtnPressed = true;
				return;
			}
		}
		
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space)) {
			if (backBtnPressed == true) {
				backBtnPressed = false;
			}
		}
		
		//GETTING READY				--		once both the players touch the screen, the characters move into the positons where the click the buttons and the timer is started
		if (buttonsActivated == false && timeRecorded == false && matchSelected == true && backBtnPressed == false) {
			// Buttons are re-shown here because both the countdown start and each reset hide them.
			if (LeftButton.guiTexture.enabled == false && RightButton.guiTexture.enabled == false) {
				LeftButton.guiTexture.enabled = true;
				RightButton.guiTexture.enabled = true;
			}
			
			// With one finger down, only the player touching a button moves forward while the
			// other retreats. Each step is 5 px per frame, so speed depends on frame rate. At 1000
			// px wide, the left character walks from -200 to its stop at 300 in 100 frames.
			if (Input.touchCount == 1) {
				
				// Clearing bothTouched here makes the next two-finger frame sort the touches
				// again.
				timeRecorded = false;
				bothTouched = false;
				
				TouchPosition = Input.GetTouch(0).position;
				
				if (TouchPosition.x > LEFT_minX && TouchPosition.x < LEFT_maxX && TouchPosition.y < LEFT_minY && TouchPosition.y > LEFT_maxY) {
					if (LeftPlayer.guiTexture.pixelInset.x < screenWidth*0.3f) {
						leftPos.x += 5.0f;		
						LeftPlayer.guiTexture.pixelInset = new Rect(leftPos.x, leftPos.y, characterWidth*0.6f, characterHeight);
					}
					
					if (RightPlayer.guiTexture.pixelInset.x < screenWidth) {
						rightPos.x += 5.0f;
						RightPlayer.guiTexture.pixelInset = new Rect(rightPos.x, rightPos.y, characterWidth, characterHeight);
					}
				}
				
				else if (TouchPosition.x > RIGHT_maxX && TouchPosition.x < RIGHT_minX && TouchPosition.y < RIGHT_minY && TouchPosition.y > RIGHT_maxY) {
					if (RightPlayer.guiTexture.pixelInset.x > screenWidth*0.7f-characterWidth) {
						rightPos.x -= 5.0f;
						RightPlayer.guiTexture.pixelInset = new Rect(rightPos.x, rightPos.y, characterWidth, characterHeight);
					}
					if (LeftPlayer.guiTexture.pixelInset.x > -characterWidth*0.6f) {
						leftPos.x -= 5.0f;
						LeftPlayer.guiTexture.pixelInset = new Rect(leftPos.x, leftPos.y, characterWidth*0.6f, characterHeight);
					}
				}
				
				else {
					if (LeftPlayer.guiTexture.pixelInset.x > -characterWidth*0.6f) {
						leftPos.x -= 5.0f;		
						LeftPlayer.guiTexture.pixelInset = new Rect(leftPos.x, leftPos.y, characterWidth*0.6f, characterHeight);
					}
						
					if (RightPlayer.guiTexture.pixelInset.x < screenWidth) {
						rightPos.x += 5.0f;
						RightPlayer.guiTexture.pixelInset = new Rect(rightPos.x, rightPos.y, characterWidth, characterHeight);
					}
				}
			}
			
			else if (Input.touchCount >= 2) {
				
				if (bothTouched == false) {
					// Touches are assigned to players by x order. If both touches share the same
					// x, the positions from before are kept.
					if ((Input.GetTouch(0).position).x < (Input.GetTouch(1).position).x) {
						leftPlayerPos = Input.GetTouch(0).position;
						rightPlayerPos = Input.GetTouch(1).position;
					}
					else if ((Input.GetTouch(0).position).x > (Input.GetTouch(1).position).x) {
						leftPlayerPos = Input.GetTouch(1).position;
						rightPlayerPos = Input.GetTouch(0).position;
					}
				}
				
				// When both players are on their own buttons, each character advances to its stop
				// and is then marked activated. The left stop is 30% of the width; the right stop
				// is 70% of the width minus a character width, which is 500 at 1000 px wide.
				if ((leftPlayerPos.x > LEFT_minX && leftPlayerPos.x < LEFT_maxX && leftPlayerPos.y < LEFT_minY && leftPlayerPos.y > LEFT_maxY) && (rightPlayerPos.x > RIGHT_maxX && rightPlayerPos.x < RIGHT_minX && rightPlayerPos.y < RIGHT_minY && rightPlayerPos.y > RIGHT_maxY)) {
					bothTouched = true;
					
					if (LeftPlayer.guiTexture.pixelInset.x < screenWidth*0.3f) {
						leftPos.x += 5.0f;
						LeftPlayer.guiTexture.pixelInset = new Rect(leftPos.x, leftPos.y, characterWidth*0.6f, characterHeight);
						LeftPlayerActivated = false;
					}
					else if ((int)LeftPlayer.guiTexture.pixelInset.x >= (int)(screenWidth*0.3f)) {
						LeftPlayerActivated = true;
					}
					else {
						LeftPlayerActivated = false;
					}
					
					if (RightPlayer.guiTexture.pixelInset.x > screenWidth*0.7f-characterWidth) {
						rightPos.x -= 5.0f;
						RightPlayer.guiTexture.pixelInset = new Rect(rightPos.x, rightPos.y, characterWidth, characterHeight);
						RightPlayerActivated = false;
					}
					else if ((int)RightPlayer.guiTexture.pixelInset.x <= (int)(screenWidth*0.7f-characterWidth)) {
						RightPlayerActivated = true;
					}
					else {
						RightPlayerActivated = false;
					}
					
					// Once both characters have arrived, the countdown starts and the buttons are
					// hidden. With timeRecorded now true, the next frame enters the timer branch.
					if (timeRecorded == false && LeftPlayerActivated && RightPlayerActivated) {
						currentTime = Time.time;
						timeRecorded = true;
						LeftButton.guiTexture.enabled = false;
						RightButton.guiTexture.enabled = false;
					}
				}
				else {
					// Only one player is on a button: that side advances and the other retreats
					// toward its off-screen limit.
					if (leftPlayerPos.x > LEFT_minX && leftPlayerPos.x < LEFT_maxX && leftPlayerPos.y < LEFT_minY && leftPlayerPos.y > LEFT_maxY) {
						if (LeftPlayer.guiTexture.pixelInset.x < screenWidth*0.3f) {
							leftPos.x += 5.0f;
							LeftPlayer.guiTexture.pixelInset = new Rect(leftPos.x, leftPos.y, characterWidth*0.6f, characterHeight);
						}
					}
					else {
						if (LeftPlayer.guiTexture.pixelInset.x > -characterWidth*0.6f) {
							leftPos.x -= 5.0f;		
							LeftPlayer.guiTexture.pixelInset = new Rect(leftPos.x, leftPos.y, characterWidth*0.6f, characterHeight);
						}
					}
					
					if (rightPlayerPos.x > RIGHT_maxX && rightPlayerPos.x < RIGHT_minX && rightPlayerPos.y < RIGHT_minY && rightPlayerPos.y > RIGHT_maxY) {
						if (RightPlayer.guiTexture.pixelInset.x > screenWidth*0.7f-characterWidth) {
							rightPos.x -= 5.0f;
							RightPlayer.guiTexture.pixelInset = new Rect(rightPos.x, rightPos.y, characterWidth, characterHeight);
						}
					}
					else {
						if (RightPlayer.guiTexture.pixelInset.x < screenWidth) {
							rightPos.x += 5.0f;
							RightPlayer.guiTexture.pixelInset = new Rect(rightPos.x, rightPos.y, characterWidth, characterHeight);
						}
					}
				}
			}
			
			else {
				// With no touch, both characters retreat, so letting go undoes the walk-in.
				if (LeftPlayer.guiTexture.pixelInset.x > -characterWidth*0.6f) {
					leftPos.x -= 5.0f;
					LeftPlayer.guiTexture.pixelInset = new Rect(leftPos.x, leftPos.y, characterWidth*0.6f, characterHeight);
				}
				if (RightPlayer.guiTexture.pixelInset.x < screenWidth) {
					rightPos.x += 5.0f;
					RightPlayer.guiTexture.pixelInset = new Rect(rightPos.x, rightPos.y, characterWidth, characterHeight);
				}
			}
		}
		
		//TIMER
		else if (buttonsActivated == false && timeRecorded == true && backBtnPressed == false) {
			// The display reads 4 during the first second and counts down to 1; for example, 2.3 s
			// elapsed gives 4 - 2 = 2. Once more than 4 s have passed, the buttons activate.
			if (Time.time - currentTime > 4) {
				buttonsActivated = true;
			}
			else {
				time = 4 - (int)(Time.time-currentTime);
			}
		}
		
		//BUTTON SELECTION
		else if (buttonsActivated == true && gameOver == false && backBtnPressed == false) {
			if (ButtonsTranslated == false) {
				// The left button lands in the left half and the right button in the right half,
				// with gaps around the middle. At 1000x600 with 150x90 buttons, x ranges over 0 to
				// 330 for the left and 510 to 850 for the right, and y over 90 to 510.
				for (int i = 0; i < 2; i++) {
					if (i == 0) {
						randomX = Random.Range(0, screenWidth/2.0f - buttonWidth - 20);
					}
					else if (i == 1) {
						randomX = Random.Range(screenWidth/2.0f + 10, screenWidth - buttonWidth);
					}
					
					randomY = Random.Range(buttonHeight, screenHeight - buttonHeight);
							
					switch (i) {
					case 0: 
						LeftButton.guiTexture.pixelInset = new Rect(randomX, randomY, buttonWidth, buttonHeight);
						// The bounds are rewritten in plain min/max form, which is why the hit
						// tests below use min < value < max on both axes.
						LEFT_minX = randomX;
						LEFT_maxX = LEFT_minX + buttonWidth;
						LEFT_minY = randomY;
						LEFT_maxY = LEFT_minY + buttonHeight;
						break;
					case 1: 
						RightButton.guiTexture.pixelInset = new Rect(randomX, randomY, buttonWidth, buttonHeight);
						RIGHT_minX = randomX;
						RIGHT_maxX = RIGHT_minX + buttonWidth;
						RIGHT_minY = randomY;
						RIGHT_maxY = RIGHT_minY + buttonHeight;
						break;
					}		
				}
				
				ButtonsTranslated = true;
				LeftButton.guiTexture.enabled = true;
				RightButton.guiTexture.enabled = true;
			}
			
			// Any touch can hit either button. The gameOver check means only the first hit in a
			// frame scores.
			foreach (Touch touch in Input.touches) {
				
				TouchPosition = touch.position;
				
				if (TouchPosition.x > LEFT_minX && TouchPosition.x < LEFT_maxX && TouchPosition.y > LEFT_minY && TouchPosition.y < LEFT_maxY && gameOver == false) {
					
					// The music pauses only when the slap sound plays; Reset and ResetAll restart
					// it.
					if (slapSound.audio.enabled == true) {
						bgSound.audio.Pause();
						slapSound.audio.Play();
					}
					
					LeftPlayer.guiTexture.texture = leftSlap;
					// The winning left sprite is drawn 1.5 character widths wide at its current
					// spot.
					LeftPlayer.guiTexture.pixelInset = new Rect(leftPos.x, leftPos.y, characterWidth*1.5f, characterHeight);
					RightPlayer.guiTexture.texture = rightLost;
					
					LeftButton.guiTexture.enabled = false;
					RightButton.guiTexture.enabled = false;
					
					gameOver = true;
					
					currentTime = Time.time;
					leftWon++;
				}
				
				else if (TouchPosition.x > RIGHT_minX && TouchPosition.x < RIGHT_maxX && TouchPosition.y > RIGHT_minY && TouchPosition.y < RIGHT_maxY && gameOver == false) {
					if (slapSound.audio.enabled == true) {
						bgSound.audio.Pause();
						slapSound.audio.Play();
					}
					// The right winner's transform z is set to 7; Reset and ResetAll set it back
					// to 5.
					RightPlayer.transform.position = new Vector3(0,0,7);
					RightPlayer.guiTexture.texture = rightSlap;
					// The right slap sprite is drawn 10% of the screen width left of rightPos and
					// 1.5 character widths wide. The losing left sprite widens to 1.25 character
					// widths.
					RightPlayer.guiTexture.pixelInset = new Rect(rightPos.x - screenWidth*0.1f, rightPos.y, characterWidth*1.5f, characterHeight);
					LeftPlayer.guiTexture.texture = leftLost;
					LeftPlayer.guiTexture.pixelInset = new Rect(leftPos.x, leftPos.y, characterWidth*1.25f, characterHeight);
					
					LeftButton.guiTexture.enabled = false;
					RightButton.guiTexture.enabled = false;
					
					gameOver = true;
					Neocortex.onGameoverG(Neocortex.AdPlacement.TOP);
					currentTime = Time.time;
					rightWon++;
				}
			}
		}
		
		else if (gameOver == true && noOfMatches > 0 && backBtnPressed == false) {
			// noOfMatches counts rounds still to play after the current one. "3 Match" sets 2, so
			// rounds run with 2, 1 and 0 left; two seconds after the third round ends, the next
			// branch marks the match complete.
			if (Time.time - currentTime > 2) {
				Reset();
			}
		}
		
		else if (noOfMatches == 0 && gameOver == true && backBtnPressed == false && gameCompleted == false && Time.time - currentTime > 2) {			
			gameCompleted = true;
			Neocortex.onGameoverG(Neocortex.AdPlacement.TOP);
		}
	}
	
	/// <summary>
	/// Prepares the next round of the same match and counts it off noOfMatches. It restores idle
	/// textures, off-screen characters, bottom-corner button rects and the inverted gathering
	/// bounds, then clears the phase flags so Update re-enters the gathering phase. Scores are
	/// kept.
	/// </summary>
	void Reset () {
		bgSound.audio.Play();
		noOfMatches--;
		gameOver = false;
		RightPlayer.transform.position = new Vector3(0,0,5);
		buttonsActivated = false;
		timeRecorded = false;
		LeftButton.guiTexture.enabled = false;
		RightButton.guiTexture.enabled = false;
		LeftPlayer.guiTexture.texture = leftIdle;
		RightPlayer.guiTexture.texture = rightIdle;
		
		LeftButton.guiTexture.pixelInset = new Rect(screenWidth*0.1f, screenHeight*0.9f-buttonHeight, buttonWidth, buttonHeight);
		RightButton.guiTexture.pixelInset = new Rect(screenWidth*0.9f-buttonWidth, screenHeight*0.9f-buttonHeight, buttonWidth, buttonHeight);

		leftPos = new Vector2(-characterWidth, screenHeight*0.125f);
		rightPos = new Vector2(screenWidth, screenHeight*0.125f);
		LeftPlayer.guiTexture.pixelInset = new Rect(leftPos.x, leftPos.y, characterWidth*0.6f, characterHeight);
		RightPlayer.guiTexture.pixelInset = new Rect(rightPos.x, rightPos.y, characterWidth, characterHeight);
		
		LeftPlayerActivated = false;
		RightPlayerActivated = false;
		ButtonsTranslated = false;
		
		LEFT_minX = screenWidth*0.1f;
		LEFT_maxX = LEFT_minX + buttonWidth;
		LEFT_minY = screenHeight*0.9f;
		LEFT_maxY = LEFT_minY - buttonHeight;
		
		RIGHT_minX = screenWidth*0.9f;
		RIGHT_maxX = RIGHT_minX - buttonWidth;
		RIGHT_minY = LEFT_minY;
		RIGHT_maxY = LEFT_maxY;
	}
	
	/// <summary>
	/// Same as Reset, plus clearing the scores. noOfMatches is decremented like in Reset but then
	/// restored from selectedMatches at the end, so a rematch replays the full selected length.
	/// </summary>
	void ResetAll () {
		
		bgSound.audio.Play();
		noOfMatches--;
		gameOver = false;
		RightPlayer.transform.position = new Vector3(0,0,5);
		buttonsActivated = false;
		timeRecorded = false;
		LeftButton.guiTexture.enabled = false;
		RightButton.guiTexture.enabled = false;
		LeftPlayer.guiTexture.texture = leftIdle;
		RightPlayer.guiTexture.texture = rightIdle;
		
		LeftButton.guiTexture.pixelInset = new Rect(screenWidth*0.1f, screenHeight*0.9f-buttonHeight, buttonWidth, buttonHeight);
		RightButton.guiTexture.pixelInset = new Rect(screenWidth*0.9f-buttonWidth, screenHeight*0.9f-buttonHeight, buttonWidth, buttonHeight);

		leftPos = new Vector2(-characterWidth, screenHeight*0.125f);
		rightPos = new Vector2(screenWidth, screenHeight*0.125f);
		LeftPlayer.guiTexture.pixelInset = new Rect(leftPos.x, leftPos.y, characterWidth*0.6f, characterHeight);
		RightPlayer.guiTexture.pixelInset = new Rect(rightPos.x, rightPos.y, characterWidth, characterHeight);
		
		LeftPlayerActivated = false;
		RightPlayerActivated = false;
		ButtonsTranslated = false;
		
		LEFT_minX = screenWidth*0.1f;
		LEFT_maxX = LEFT_minX + buttonWidth;
		LEFT_minY = screenHeight*0.9f;
		LEFT_maxY = LEFT_minY - buttonHeight;
		
		RIGHT_minX = screenWidth*0.9f;
		RIGHT_maxX = RIGHT_minX - buttonWidth;
		RIGHT_minY = LEFT_minY;
		RIGHT_maxY = LEFT_maxY;
		
		// Clearing gameCompleted and isTapped re-arms the end-of-match tap check in Update.
		rightWon = 0;
		leftWon = 0;
		gameCompleted = false;
		isTapped = false;
		noOfMatches = selectedMatches;
	}
	
	/// <summary>
	/// Runs on each GUI event and draws the countdown, the scores, the end prompt, the pause menu
	/// and, before a match is chosen, the name fields and match-length buttons.
	/// </summary>
	void OnGUI() {
		GUI.skin = guiSkin;
		
		if (timeRecorded == true && buttonsActivated == false) {
			GUI.Label (new Rect(screenWidth/2, screenHeight/4, screenWidth, screenHeight), time.ToString ());
		}
		
		if (matchSelected) {
			// Names are reloaded from PlayerPrefs on every pass.
			Name1= PlayerPrefs.GetString("name_1");
			Name2= PlayerPrefs.GetString("name_2");
			// Integer math: twice the label font size divided by 50, so a 50 px font at 1000 px
			// wide puts both scores at y 2.
			int scoreLabelY = (guiSkin.label.fontSize + guiSkin.label.fontSize)/50;
			GUI.Label (new Rect(screenWidth*0.1f, scoreLabelY, screenWidth, screenHeight), Name1 + ":" + leftWon.ToString ());
			GUI.Label (new Rect(screenWidth/2 + screenWidth*0.25f, scoreLabelY, screenWidth, screenHeight), Name2 + ":" + rightWon.ToString ());
		}
		
		if (gameCompleted == true && isTapped == false && backBtnPressed == false) {
		GUI.Label(new Rect(0.4f*screenWidth, screenHeight/5, screenWidth, screenHeight), "Again");
		}
		
		if (backBtnPressed == true) {
			// This is called on every OnGUI pass while the game is paused.
			Neocortex.onPauseMenuG(Neocortex.AdPlacement.TOP);
			if (GUI.Button(new Rect(screenWidth*0.4f, screenHeight*0.3f, screenWidth*0.15f, screenHeight*0.1f), "Resume", guistyle)) {
				backBtnPressed = false;
			}
			if (GUI.Button(new Rect(screenWidth*0.4f, screenHeight*0.5f, screenWidth*0.15f, screenHeight*0.1f), "MainMenu", guistyle)) {
				backBtnPressed = false;
				StopAllCoroutines();
				// Returns to the MainMenu scene.
				Application.LoadLevel("MainMenu");
			}
		}
	
		if (matchSelected == false && customMatchSelected == false && backBtnPressed == false) {
			
			GUI.Label(labelPlayer_1, "Player 1 : ", guistyle);
			// Names are capped at 10 characters and saved on every pass, so the score labels and
			// later runs of Start read them back.
			Name1 = GUI.TextField(textFieldPlayer_1, Name1, 10, guistyle);
			GUI.Label(labelPlayer_2, "Player 2 : ", guistyle);
			Name2 = GUI.TextField(textFieldPlayer_2, Name2, 10, guistyle);
			PlayerPrefs.SetString("name_1", Name1);
			PlayerPrefs.SetString("name_2", Name2);
			
			if(GUI.Button(btn_ONE, "Quick Match")) {
				// Zero rounds left after this one means a single round.
				noOfMatches = 0;
				matchSelected = true;
				// selectedMatches holds the chosen length so ResetAll can restore it for a rematch.
				// Every match button must set it.
				selectedMatches = noOfMatches;
			}
			
			if(GUI.Button(btn_TWO, "3 Match")) {
				noOfMatches = 2;
				matchSelected = true;
				selectedMatches = noOfMatches;
			}
			
			if(GUI.Button(btn_THREE, "5 Match")) {
				noOfMatches = 4;
				matchSelected = true;
				selectedMatches = noOfMatches;
			}
			
			if(GUI.Button(btn_FOUR, "Custom Match")) {
				customMatchSelected = true;
			}
		}
		
		if (matchSelected == false && customMatchSelected == true && backBtnPressed == false) {
			// While a custom length is being picked, the window replaces the four main buttons,
			// and DoMyWindow draws its contents.
			window = GUI.Window(0, window, DoMyWindow, string.Empty);
		}
	}
	
	/// <summary>
	/// Custom lengths from 7 to 17 set noOfMatches to one less than the shown count. Positions are
	/// window-local and scale with window.x, which is 30% of the screen width: at 1000 px wide, the
	/// 7-Match button sits at (30, 60) and is 150 by 60.
	/// </summary>
	void DoMyWindow(int windowID) {
	
		if(GUI.Button(new Rect(window.x * 0.1f, window.x * 0.2f, window.x*0.5f, window.x*0.2f), "7-Match")) {
			noOfMatches = 6;
			matchSelected = true;
			selectedMatches = noOfMatches;
		}
		
		if(GUI.Button(new Rect(window.x*0.65f,  window.x*0.2f, window.x*0.5f, window.x*0.2f), "9-Match")) {
			noOfMatches = 8;
			matchSelected = true;
			selectedMatches = noOfMatches;
		}
		
		if(GUI.Button(new Rect(window.x*1.2f,  window.x*0.2f, window.x*0.5f, window.x*0.2f), "11-Match")) {
			noOfMatches = 10;
			matchSelected = true;
			selectedMatches = noOfMatches;
		}
		
		if(GUI.Button(new Rect(window.x*0.1f, window.x*0.45f, window.x*0.5f, window.x*0.2f), "13-Match")) {
			noOfMatches = 12;
			matchSelected = true;
			selectedMatches = noOfMatches;
		}
		
		if(GUI.Button(new Rect(window.x*0.65f, window.x*0.45f, window.x*0.5f, window.x*0.2f), "15-Match")) {
			noOfMatches = 14;
			matchSelected = true;
			selectedMatches = noOfMatches;
		}
		
		if(GUI.Button(new Rect(window.x*1.2f, window.x*0.45f, window.x*0.5f, window.x*0.2f), "17-Match")) {
			noOfMatches = 16;
			matchSelected = true;
			selectedMatches = noOfMatches;
		}
		
		// Clearing customMatchSelected makes OnGUI show the four main buttons again.
		if(GUI.Button(new Rect(window.x*0.65f, window.x*0.7f, window.x*0.5f, window.x*0.2f), "BACK")) {
			customMatchSelected = false;
		}
		
		
	}
}
