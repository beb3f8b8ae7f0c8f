/*
 * Runs one free-kick shooting round: a one-second-step countdown, swipe input, the kick with a
 * sideways swing, scoring, respawn, an optional replay and the on-screen GUI. Start begins the
 * countdown through ShowTimeGo and spawns the first ball. Update reads mouse or touch, and
 * OnTouchEnd turns a swipe that started in the bottom-centre rectangle into forceAdd, an arrow
 * direction and, through doAction, a delayed push plus swing pulses from AddSwingEffect. Update
 * watches HowBouncy's flags to score and to call InstantiateBallRandomly. The static rep,
 * ball_loc, ball_rot, rep_swingFactor and rep_swingType let replay repeat the last kick from a
 * camera picked in OnGUI.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

[Serializable]
public partial class GameController : MonoBehaviour
{
    public Transform soccerBall;
    public GameObject modeController;
    public bool newControl = true;
    public bool swingEffect = true;
    public Text uiText;
    float swipeLength;
    /// <summary>
    /// Screen-pixel area where a swipe has to start to count. Start sets it to the middle third of
    /// the width and the bottom third of the height, so on 1920x1080 it spans x 640..1280 and y
    /// 0..360, with y measured from the bottom as in mouse and touch positions.
    /// </summary>
    public Rect screenbottomCenter;
    /// <summary>
    /// A swipe that takes longer than this many seconds from press to release is dropped in
    /// OnTouchEnd without a kick.
    /// </summary>
    public float swipeCancelTime = 3;
    float endTime;
    /// <summary>
    /// Push strength used under newControl. OnTouchEnd sets it to swipe speed squared over three,
    /// and FixedUpdate pulls it into 8000..12000, so it is in range by the time doAction reads it a
    /// second later.
    /// </summary>
    public float forceAdd;
    public GameObject dirArrow;
    public SmoothFollow smoothFollow;
    public gameMode Mode;
    Vector3 cameraRelativeFwdForGUI;
    Vector3 swipeVector;
    string swipeLeftRight;
    public bool canSwipe = true;

    /// <summary>
    /// Reference GUI resolution, set to 1280x800 in Start; OnGUI lays everything out in these units
    /// and scales them to the real screen.
    /// </summary>
    private float native_width;
    private float native_height;
    public GUIStyle contentStyle;
    public GUIStyle contentCenterStyle;
    public GUISkin guiSkin;

    public GameObject directrionIndication;
    public GameObject player;
    public AudioClip gpause;

	public GameObject ball;
	public float forceMultiplier;
    private GameObject tempBall;
	public GameObject clok;
	public GameObject med_target, small_target, target, plus_ten;

    float swipeType;
    float magintude;
    float swipeAngle;
    float startTime;
    Vector3 startPos;
    Vector3 endPos;
    Vector3 startPosKprMode;
    Vector3 endPosKprMode;
    Vector2 force;
    public Vector3 position;
    /// <summary>
    /// Set when the countdown ends; until then OnGUI shows the countdown texture and OnTouchEnd
    /// does not start doAction.
    /// </summary>
    bool canPlayNow;
    /// <summary>
    /// Gates both recording a swipe start and accepting a swipe end.
    /// </summary>
    bool timeToGo;
    bool isball;
    /// <summary>
    /// Lets doAction kick only once per ball; cleared by InstantiateBallRandomly and set by replay.
    /// </summary>
    bool flik;
    /// <summary>
    /// Replay state shared through statics: showReplyCams opens the camera picker, isreplay marks a
    /// replay in progress and rep_button offers a replay once a shot has ended.
    /// </summary>
    public static bool showReplyCams;
    public static bool isreplay;
    public static bool rep_button;
    public static int repcount;
    /// <summary>
    /// Replay camera picked by the OnGUI buttons: 1 left side, 2 raised behind, 3 right side.
    /// </summary>
    int camview;
    /// <summary>
    /// In time attack mode, 0, 1 or 2 picks whether the clock, the small target or the medium
    /// target is shown.
    /// </summary>
    int tam_obj;
    /// <summary>
    /// Snapshot of the last real kick, taken in doAction before clamping; replay reads these to
    /// repeat it.
    /// </summary>
    public static int rep_swingType;
    public static float rep_swingFactor;
    public static Vector2 rep;
    public static Vector3 ball_loc;
    public static Quaternion ball_rot;
    /// <summary>
    /// Countdown images shown one per second by ShowTimeGo; it indexes 0 to 3, so at least four are
    /// needed.
    /// </summary>
    public Texture[] timeGoTex;
    public Texture timeGoCurrTex;
    public Texture wind_left;
    public Texture wind_rite;
    public Texture replay_btn;
    public Texture replay_small;
    public Texture replay_large;
    public Texture left_cam;
    public Texture rite_cam;
    public Texture top_cam;
    int counter;
    public static int score;
    public AudioClip startCroudSound;
    public AudioClip shortWhistle;
    public AudioClip longWhistle;
    public AudioClip kick;
    public GUIStyle labelStyle;
    public GameObject bubblePopup;
    public Material timeToGoMat;
    /// <summary>
    /// 0 makes AddSwingEffect push along Vector3.left, 1 along Vector3.right; OnGUI draws it as the
    /// wind arrow.
    /// </summary>
    int swingType;
    /// <summary>
    /// Scale of the sideways pulses, also shown by OnGUI as the wind value with two decimals.
    /// </summary>
    float swingFactor;
    public bool boolcammove;
    /// <summary>
    /// InstantiateBallRandomly picks index 0..6, so seven entries are needed; indices 0 and 5 get a
    /// weaker swing.
    /// </summary>
    public Transform[] spawnPoints;
    float forceFactor;

    public void FixedUpdate()
    {
        // Runs every physics step, so any forceAdd from OnTouchEnd is brought into range before
        // use. A 600-pixel swipe in 0.3 s gives speed 2000 and 4,000,000/3, about 1,333,333,
        // clamped to 12000; 100 pixels in 1 s gives about 3333, raised to 8000.
        forceAdd = Mathf.Clamp(forceAdd, 8000, 12000);
    }
    public IEnumerator Start()
    {
        screenbottomCenter = new Rect(Screen.width / 3, 0, Screen.width / 3, Screen.height / 3);
       
        // The countdown starts at once, before the one-second wait below; ShowTimeGo ticks at 0,
        // 1, 2, 3 and 4 seconds, and only the fifth tick allows play.
        SkipIntro();

        Constants.SHOULD_SKIP=true;

        canSwipe = true;

        // Mutes the BgMusic source and this object's source when music is not "ON". ShowTimeGo
        // unmutes this object's source on every tick, so only the background stays muted.
        if (!PlayerPrefs.GetString(Constants.MUSIC).Equals("ON"))
        {

            GameObject crowd_sound = GameObject.Find("BgMusic");
            crowd_sound.GetComponent<AudioSource>().mute=true;
            GetComponent<AudioSource>().mute = true;

        }
        rep_button = false;
        isball = true;
        score=0;
        repcount = 0;
         native_width = 1280;
        native_height = 800;

        if (PlayerPrefs.GetString(Constants.MUSIC).Equals("ON"))
        GetComponent<AudioSource>().PlayOneShot(startCroudSound);

        // The ball is created after a one-second wait; dirArrow is moved onto it and
        // PlayerAnimation is handed the same ball.
        yield return new WaitForSeconds(1);
        tempBall = Instantiate(ball);
        soccerBall = tempBall.transform;
        RayCastTest.canSwipCSharp = true;
        
        dirArrow.transform.position = tempBall.transform.position;
        Invoke("canSwipeTrue", 7);
        player.GetComponent<PlayerAnimation>().FootBall = tempBall;
        // Integer Range excludes its upper bound, so swingType is 0 or 1, while the float Range
        // for swingFactor includes 3.01.
        swingType = UnityEngine.Random.Range(0, 2);
        swingFactor = UnityEngine.Random.Range(0, 3.01f); //Swing Factor

// Time attack shows one of three goal objects at a random point on the goal plane: x in -4.35..5,
// y in 1.4..2.8, z fixed at 54.5. Random mode moves plus_ten to such a point.
if (Constants.CURRENT_MODE.Equals("TimeAttackMode"))
		{
			tam_obj=UnityEngine.Random.Range(0,3);
			if(tam_obj==0)
			{
				position.x=UnityEngine.Random.Range(-4.35f,5);
				position.y=UnityEngine.Random.Range(1.4f,2.8f);
				position.z=54.5f;
				clok.transform.position=position;
				clok.SetActive(true);
				small_target.SetActive(false);
				med_target.SetActive(false);
			}
			else if(tam_obj==1)
			{
				position.x=UnityEngine.Random.Range(-4.35f,5);
				position.y=UnityEngine.Random.Range(1.4f,2.8f);
				position.z=54.5f;
				small_target.transform.position=position;
				clok.SetActive(false);
				small_target.SetActive(true);
				med_target.SetActive(false);
			}
			else if(tam_obj==2)
			{
				position.x=UnityEngine.Random.Range(-4.35f,5);
				position.y=UnityEngine.Random.Range(1.4f,2.8f);
				position.z=54.5f;
				med_target.transform.position=position;
				clok.SetActive(false);
				small_target.SetActive(false);
				med_target.SetActive(true);
			}   }
  else if(Constants.CURRENT_MODE.Equals("RandomMode"))
			{ 
				plus_ten.transform.position=new Vector3(UnityEngine.Random.Range(-4.35f,5),UnityEngine.Random.Range(1.4f,2.8f),54.5f);
			}

		// Time To GO;

		timeToGo = false;
       
    }

    // There is no intro to play here: go straight to the countdown, one step a second.
    void SkipIntro()
    {
        InvokeRepeating("ShowTimeGo", 0, 1);
    }

	/// <summary>
	/// Each tick shows the next countdown texture, with the short whistle for the first three and
	/// the long whistle for the fourth. On the fifth tick, with counter at 4, it stops repeating,
	/// lets input through and sends StartPlaying to the object tagged ModeController.
	/// </summary>
	public void ShowTimeGo()
    {
        GetComponent<AudioSource>().mute = false;
        if (counter > 3)
        {
            CancelInvoke("ShowTimeGo");
            timeToGo = true;
			canPlayNow = true;
			GameObject mode= GameObject.FindGameObjectWithTag("ModeController");
			mode.SendMessage("StartPlaying",string.Empty);
        }
        else
        {
            // counter rises after indexing, so the ticks show textures 0 to 3 and leave counter at
            // 4 on the fourth tick, which picks the long whistle.
            timeGoCurrTex = timeGoTex[counter++];
            if (counter <= 3)
            {
               
                    if (PlayerPrefs.GetString(Constants.SOUND).Equals("ON"))
            GetComponent<AudioSource>().PlayOneShot(shortWhistle);
            }
            else
            {
                if (PlayerPrefs.GetString(Constants.SOUND).Equals("ON"))
            GetComponent<AudioSource>().PlayOneShot(longWhistle);
            }
        }
    }
    
    /// <summary>
    /// Called by name through Invoke from Start and InstantiateBallRandomly, so renaming it needs
    /// those strings changed too.
    /// </summary>
    public void canSwipeTrue()
    {
        canSwipe = true;
    }
    /// <summary>
    /// Called from Update after the old ball is destroyed: resets per-shot state, spawns a ball at
    /// a random spawn point, puts the camera 7.5 units behind it in z and the player 1 left and 4
    /// behind, rolls a new swing and lays out the targets for the current mode.
    /// </summary>
    public void InstantiateBallRandomly()
    {
        
        Invoke("canSwipeTrue", 0.5f);
        RayCastTest.canSwipCSharp = true;
        
         // Clears the camera follow, the one-kick lock and the replay state so the new ball can be
         // kicked and the replay badge goes away.
         boolcammove = false;
        flik = false;
        isreplay = false;
        repcount = 0;
        // The camera is reset to height 2.860605 with no rotation; the two iTween calls with time
        // 0 then place x and z behind the spawn point and copy its yaw, leaving the height as set
        // here.
        gameObject.transform.position = new Vector3(0, 2.860605f, 0); //camera Position

        gameObject.transform.rotation = Quaternion.identity;//camera Transform

        int randomNo = UnityEngine.Random.Range(0, 7);
        Transform spawnPoint = spawnPoints[randomNo];
        tempBall= Instantiate(ball, spawnPoint.position, spawnPoint.rotation);
        soccerBall = tempBall.transform;
        dirArrow.transform.position = tempBall.transform.position;
        canSwipe = true;
        smoothFollow.distance = 4.75f;
        smoothFollow.height = 0.67f;
        player.GetComponent<PlayerAnimation>().FootBall = tempBall;
        player.transform.position = new Vector3(spawnPoint.position.x - 1, spawnPoint.position.y, spawnPoint.position.z - 4);
        swingType = UnityEngine.Random.Range(0, 2);

        // Spawn points 0 and 5 limit swing to 0.1..1.01; the others allow up to 3.01.
        if (randomNo == 0 || randomNo == 5)
            swingFactor = UnityEngine.Random.Range(0.1f, 1.01f); //Swing Factor
        else
            swingFactor = UnityEngine.Random.Range(0.1f, 3.01f);

        iTween.MoveTo(gameObject, new Hashtable() { { "x", spawnPoint.position.x }, { "z", spawnPoint.position.z - 7.5f }, { "time", 0f } });
        iTween.RotateTo(gameObject, new Hashtable() { { "y", spawnPoint.rotation.eulerAngles.y }, { "time", 0f } });


        // Time attack hides target and plus_ten and places one of clock, small or medium target as
        // in Start. Target mode shows all three targets. Random mode shows target and plus_ten at
        // a new point and hides med_target and clok.
        if (Constants.CURRENT_MODE=="TimeAttackMode")
        {
            clok.SetActive(true);
            target.SetActive(false);
            plus_ten.SetActive(false);

            tam_obj = UnityEngine.Random.Range(0, 3);
            if (tam_obj == 0)
            {
                position.x = UnityEngine.Random.Range(-4.35f, 5);
                position.y = UnityEngine.Random.Range(1.4f, 2.8f);
                position.z = 54.5f;
                clok.transform.position = position;
                clok.SetActive(true);
                small_target.SetActive(false);
                med_target.SetActive(false);
            }
            else if (tam_obj == 1)
            {
                position.x = UnityEngine.Random.Range(-4.35f, 5);
                position.y = UnityEngine.Random.Range(1.4f, 2.8f);
                position.z = 54.5f;
                small_target.transform.position = position;
                clok.SetActive(false);
                small_target.SetActive(true);
                med_target.SetActive(false);
            }
            else if (tam_obj == 2)
            {
                position.x = UnityEngine.Random.Range(-4.35f, 5);
                position.y = UnityEngine.Random.Range(1.4f, 2.8f);
                position.z = 54.5f;
                med_target.transform.position = position;
                clok.SetActive(false);
                small_target.SetActive(false);
                med_target.SetActive(true);
            }

        }
        else if(Constants.CURRENT_MODE.Equals("TargetMode"))
        {
            target.SetActive(true);
            med_target.SetActive(true);
            small_target.SetActive(true);
            plus_ten.SetActive(false);
            
        }
        else if(Constants.CURRENT_MODE.Equals("RandomMode"))
        {
            target.SetActive(true);
            med_target.SetActive(false);
            clok.SetActive(false);
            plus_ten.SetActive(true);
            plus_ten.transform.position = new Vector3(UnityEngine.Random.Range(-4.35f, 5), UnityEngine.Random.Range(1.4f, 2.8f), 54.5f);
        }
    }
    /// <summary>
    /// Each frame keeps dirArrow 2 units behind the ball in z, writes force.y, swipe length and the
    /// swipe flag to uiText, then handles scoring, misses, pause, input and the camera follow after
    /// a kick.
    /// </summary>
    public void Update()
    {
        
        if (soccerBall != null)
        dirArrow.transform.position = new Vector3(soccerBall.position.x, soccerBall.position.y, soccerBall.position.z - 2);
        uiText.text = (force.y + " " +swipeLength + "...." + RayCastTest.canSwipCSharp);
        // In Player mode the camera on this object is switched back on whenever it is found off.
        if (Mode == gameMode.Player)
            if (!GetComponent<Camera>().enabled)
                GetComponent<Camera>().enabled = true;
        // Gives one award per frame, tested in this order: isplus_ten 10, large 100, med 500, small
        // 1000. The else chain sits under the !isreplay test, so nothing is added during a replay,
        // though the ball is still replaced.
        if (HowBouncy.isplus_ten || HowBouncy.istarget || HowBouncy.isclok)
        {
            
            if (!isreplay)
            if (HowBouncy.isplus_ten)
                score += 10;
            else if (HowBouncy.large)
                score += 100;
            else if (HowBouncy.med)
                score += 500;
            else if (HowBouncy.small)
                score += 1000;
            
            Destroy(tempBall);
            InstantiateBallRandomly();
            rep_button = true;
        }

         // A miss counts only when isplus_ten is not also set in the same frame.
         if (!HowBouncy.isplus_ten && HowBouncy.miss)
        {
            Destroy(tempBall);
            InstantiateBallRandomly();
            rep_button = true;
        }

        // Escape toggles pause unless the game is over; on pausing it stores "uadd" as "true" in
        // PlayerPrefs and plays the pause clip when sound is on.
        if (Input.GetKeyDown(KeyCode.Escape) && !ModeController.isGameOver)
        {
            
            ModeController.isGamePaused = !ModeController.isGamePaused;
            if (ModeController.isGamePaused)
            {
                PlayerPrefs.SetString("uadd", "true");
                if (PlayerPrefs.GetString(Constants.SOUND).Equals("ON"))
            GetComponent<AudioSource>().PlayOneShot(gpause);
            }
        }

        //for UNITY EDITOR
        if (Application.isEditor)
        {

            // In the editor the mouse stands in for touch: a press records the start, and a
            // release kicks only if the press began inside screenbottomCenter.
            if (Input.GetMouseButtonDown(0))
                OnTouchStart();
            if (Input.GetMouseButtonUp(0))
                if (screenbottomCenter.Contains(startPos))
                OnTouchEnd();
        }

        // Only the first touch is read. Began records the start once the countdown is over; Ended
        // calls OnTouchEnd if the start lay in the bottom-centre rectangle. OnTouchEnd takes the
        // end point from Input.mousePosition in both the mouse and touch paths.
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            int touchId = touch.fingerId;
                print("****************fingerId"+ touch.fingerId);

            TouchPhase phase = Input.GetTouch(0).phase;
            if (phase == TouchPhase.Began) //when touch-screen touch begins,     
            {
                // If SHOULD_SKIP is false within 15 seconds of the level loading, the touch only
                // sets it and records nothing. Start sets it true, so this branch is reached only
                // if something else clears it.
                if(Time.timeSinceLevelLoad<15 && !Constants.SHOULD_SKIP)
                Constants.SHOULD_SKIP=true;
                else 
                if (timeToGo)
                {


                    startTime = Time.time;

                    startPos = touch.position;
                }
            }
            else if (phase == TouchPhase.Moved)
            {
                print("**********Touch1Position" + touch.position);
            }
            else if (phase == TouchPhase.Ended) //when touch-screen touch ends,  
            {
                if (screenbottomCenter.Contains(startPos) && (touch.fingerId == touchId))
                    OnTouchEnd();
            }
      }
        
//FOR CAMERA MOVING TO THE BALL.
if (boolcammove)
{
	// While boolcammove is set, the camera's x eases toward the ball while it is within -20..20,
	// and toward -25 or 25 once outside. At 60 frames a second the factor is about 0.033, so from
	// x 0 toward a ball at x 6 it moves about 0.2 in one frame.
	if(this.gameObject.transform.position.x<=20 && this.gameObject.transform.position.x>=0)
	{
		float x =  Mathf.Lerp(this.gameObject.transform.position.x , tempBall.transform.position.x, Time.deltaTime * 2  );
		this.gameObject.transform.position = new Vector3(x, gameObject.transform.position.y,gameObject.transform.position.z);
	}
	else if(this.gameObject.transform.position.x>=-20 && this.gameObject.transform.position.x<0)
	{
		float x =  Mathf.Lerp(this.gameObject.transform.position.x , tempBall.transform.position.x, Time.deltaTime * 2  );
		this.gameObject.transform.position = new Vector3(x, gameObject.transform.position.y,gameObject.transform.position.z);
	}
	else
	{
		if(this.gameObject.transform.position.x<=0)
		{
		float x =  Mathf.Lerp(this.gameObject.transform.position.x , -25, Time.deltaTime * 2  );
		this.gameObject.transform.position = new Vector3(x, gameObject.transform.position.y,gameObject.transform.position.z);
		}
		else if(this.gameObject.transform.position.x>=0)
		{
		float x =  Mathf.Lerp(this.gameObject.transform.position.x , 25, Time.deltaTime * 2  );
		this.gameObject.transform.position = new Vector3(x, gameObject.transform.position.y,gameObject.transform.position.z);
		}
	}

	// z eases toward the ball at a quarter of the x rate until the camera reaches 40, then toward
	// 45; the follow stops once z is 45 or more.
	if(gameObject.transform.position.z<40)
	{
		float z =  Mathf.Lerp(this.gameObject.transform.position.z , tempBall.transform.position.z, Time.deltaTime * 0.5f  );
		this.gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y,z);
	}
	else
	{
		float z1 =  Mathf.Lerp(this.gameObject.transform.position.z , 45, Time.deltaTime * 0.5f  );
		this.gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y,z1);
		if(gameObject.transform.position.z>=45)
		boolcammove=false;
	}

}
}
 
    /// <summary>
    /// Mouse version of the touch Began step: the same 15-second SHOULD_SKIP check, then, after the
    /// countdown, Time.time and the mouse position are stored as the swipe start.
    /// </summary>
    public void OnTouchStart()
    {

        if(Time.timeSinceLevelLoad<15 && !Constants.SHOULD_SKIP)
                Constants.SHOULD_SKIP=true;
                else 
                if (timeToGo)
                {

                    startTime = Time.time;
                    startPos = Input.mousePosition;
                }
    }

    /// <summary>
    /// Drops the swipe if swiping is off, the countdown is not done, the game is paused, the
    /// game-over panel is shown or the swipe took longer than swipeCancelTime. Otherwise it
    /// computes length, speed and forceAdd, aims directrionIndication and, in Player mode after the
    /// countdown, starts doAction.
    /// </summary>
    public void OnTouchEnd()
    {

        if (!canSwipe)
            return;

        if (!timeToGo)
            return;

        if (ModeController.isGamePaused)
            return;
        if (modeController.GetComponent<ModeController>().GameOverPanel.activeSelf)
            return;

        endTime = Time.time;
        float swipeSpeed;
        float swipeTime = endTime - startTime;

        if (swipeTime > swipeCancelTime)
            return;
        // Hides the replay offer as soon as a swipe is accepted.
        rep_button = false;
        endPos = Input.mousePosition;
        // From (800,100) to (850,400) the length is about 304.1 pixels. Over 0.25 s the speed is
        // about 1216 and forceAdd about 493,000 before FixedUpdate clamps it to 12000.
        swipeLength = Vector3.Magnitude(startPos - endPos);
        swipeSpeed = swipeLength / swipeTime;

        uiText.text = (force.y + " " +swipeLength + "...." + RayCastTest.canSwipCSharp);

        forceAdd = swipeSpeed * swipeSpeed / 3;
        swipeAngle = Vector3.Angle(endPos - startPos, Vector3.up);
        swipeVector = (endPos - startPos);
        // Player mode names the swipe side as seen on screen; other modes mirror it.
        if (Mode == gameMode.Player)
            swipeLeftRight = (endPos.x <= startPos.x) ? "Left" : "Right";
        else
            swipeLeftRight = (endPos.x <= startPos.x) ? "Right" : "Left";

        // Yaw is camera yaw plus 90 plus atan2(-y, x) in degrees. A straight-up swipe gives -90,
        // so the arrow takes the camera's yaw; a swipe to the right gives 0, turning it 90 degrees
        // right of that.
        directrionIndication.transform.eulerAngles = new Vector3(0,
            Camera.main.transform.eulerAngles.y + 90 + Mathf.Atan2(-swipeVector.y, swipeVector.x) * Mathf.Rad2Deg, 0);

        // Started by name, so the method name must match this string.
        if (canPlayNow && Mode == gameMode.Player)
            StartCoroutine("doAction");
    }
    /// <summary>
    /// Kicks the current ball once. It checks that the swipe is long and upward enough, marks the
    /// mode as played in PlayerPrefs and saves the replay snapshot. It plays the kick animation and
    /// sound, waits one second, then pushes the ball and starts the swing pulses and the camera
    /// follow.
    /// </summary>
    IEnumerator doAction()
    {
        if (!ModeController.isGameOver && !ModeController.isGamePaused)
        {
            int forceYMin;
            float forceMagnitude;
            if (Mode == gameMode.Player)
            {
                force = endPos - startPos;
                forceYMin = 0;
                forceMagnitude = force.magnitude;
            }
            else
            {
                force = endPosKprMode - startPosKprMode;
                forceYMin = -2;
                forceMagnitude = force.magnitude * 100;
            }
            // Force (50,300) has magnitude about 304, over 70, and y 300 is above 0, so it kicks;
            // a 60-pixel swipe or a downward one does nothing.
            if (forceMagnitude > 70 && force.y > forceYMin)
            {
                RayCastTest.canSwipCSharp = false;
                // The rest runs only once per ball, even if doAction is started again before
                // InstantiateBallRandomly clears flik.
                if (!flik)
                {
                    flik = true;

					// Each mode key goes from 0 to 1 on the first kick in that mode and is left
					// alone after that.
					if(Constants.CURRENT_MODE=="TimeAttackMode")
                    {
                    if(PlayerPrefs.GetInt("time_attack_mode")==0)
                    PlayerPrefs.SetInt("time_attack_mode",1);
                    }
					else if(Constants.CURRENT_MODE.Equals("TargetMode"))
                    {
                        if(PlayerPrefs.GetInt("target_mode")==0)
                    PlayerPrefs.SetInt("target_mode",1);
                    }
  					else if(Constants.CURRENT_MODE.Equals("RandomMode"))
                      {
                          if(PlayerPrefs.GetInt("random_mode")==0)
                    PlayerPrefs.SetInt("random_mode",1);
                      }


                    // The raw swipe, ball start, its turn and wind are stored before clamping. replay
                    // repeats the same clamping, so both build the same cameraRelativeFwd.
                    rep=force;
                    ball_loc = tempBall.transform.position;
                    ball_rot = tempBall.transform.rotation;
                    rep_swingFactor = swingFactor;
                    rep_swingType = swingType;

                    
                    Debug.Log (rep.ToString()+"  "+ball_loc.ToString()+"  "+rep_swingFactor.ToString()+"  "+rep_swingType.ToString());
                    if (PlayerPrefs.GetString(Constants.SOUND).Equals("ON"))
                    {
                         GetComponent<AudioSource>().clip = kick;
                    GetComponent<AudioSource>().Play();
                    }
                   

                    // Force (50,300) stays (50,300); forceY is 7.5, clamped to 6. With the ball at
                    // z 12 the local direction is (5, 6, 11), turned into world space by the
                    // ball's rotation.
                    force.x = Mathf.Clamp(force.x, -100, 100);
                    force.y = Mathf.Clamp(force.y, 0, 800);

					float forceY = force.y/40;

                    Debug.Log ("Before   : "+(force.x/10)+" :: "+forceY+" :: "+(9+ball_loc.z/6));

                    Vector3 cameraRelativeFwd = tempBall.transform.TransformDirection((force.x / 10), Mathf.Clamp(forceY, 3, 6), 9 + ball_loc.z / 6);
                    cameraRelativeFwdForGUI= cameraRelativeFwd;
                    player.GetComponent<PlayerAnimation>().kickAnimation();
                    // The one-second wait lets the kick animation play before the ball moves;
                    // tempBall is read after it, so the push lands on whatever ball it holds then.
                    yield return new WaitForSeconds(1);
                    if (newControl)
                        tempBall.GetComponent<Rigidbody>().AddForce((dirArrow.transform.forward+new Vector3(0,0.1f,0)) * forceAdd);
                    else
                        tempBall.GetComponent<Rigidbody>().AddForce(cameraRelativeFwd*400);

                    // Fourteen pulses in one direction. The first fires after 0.8 s at ×10, then
                    // pulses run from 0.1 s at ×20 up to 0.22 s at ×80, then from 0.28 s at ×60
                    // down to 0.38 s at ×10. The multipliers sum to 570, so swingFactor 2 gives
                    // 1140 in all. Each value is cut to an int, so swingFactor 0.05 makes the ×10
                    // pulses zero.
                    if (swingEffect)
                    {
                        StartCoroutine(AddSwingEffect(0.8f, (int)(swingFactor * 10)));
                        StartCoroutine(AddSwingEffect(0.1f, (int)(swingFactor * 20)));
                        StartCoroutine(AddSwingEffect(0.12f, (int)(swingFactor * 30)));
                        StartCoroutine(AddSwingEffect(0.14f, (int)(swingFactor * 40)));
                        StartCoroutine(AddSwingEffect(0.16f, (int)(swingFactor * 50)));
                        StartCoroutine(AddSwingEffect(0.18f, (int)(swingFactor * 60)));
                        StartCoroutine(AddSwingEffect(0.20f, (int)(swingFactor * 70)));
                        StartCoroutine(AddSwingEffect(0.22f, (int)(swingFactor * 80)));
                        StartCoroutine(AddSwingEffect(0.28f, (int)(swingFactor * 60)));
                        StartCoroutine(AddSwingEffect(0.30f, (int)(swingFactor * 50)));

                        StartCoroutine(AddSwingEffect(0.32f, (int)(swingFactor * 40)));
                        StartCoroutine(AddSwingEffect(0.34f, (int)(swingFactor * 30)));
                        StartCoroutine(AddSwingEffect(0.36f, (int)(swingFactor * 20)));
                        StartCoroutine(AddSwingEffect(0.38f, (int)(swingFactor * 10)));

                    }

                    // Turns on the ball's RotateAround and starts the camera follow handled in
                    // Update.
                    tempBall.GetComponent<RotateAround>().enabled=true;
                    boolcammove = true;
                    

                }
            }
        }
    }
    /// <summary>
    /// After delayFactor seconds, gives tempBall one sideways force of forceFactor, left or right
    /// by swingType. swingType is read when the pulse fires, not when it was started. The parameter
    /// hides the field of the same name.
    /// </summary>
    public IEnumerator AddSwingEffect(float delayFactor, int forceFactor)
    {
        yield return new WaitForSeconds(delayFactor);
        if (swingType == 0)
            tempBall.GetComponent<Rigidbody>().AddForce(Vector3.left * forceFactor);
        else
            tempBall.GetComponent<Rigidbody>().AddForce(Vector3.right * forceFactor);
    }

    /// <summary>
    /// Moves the camera to the given x and to z 45 over two seconds through iTween.
    /// </summary>
    public void cammove(float val)
    {
        iTween.MoveTo(gameObject, new Hashtable() { { "x", val }, { "z", 45 }, { "time", 2f } });
    }

        /// <summary>
        /// Puts whatever ball tempBall holds back at the saved place and turn, restores the saved
        /// swing and moves the camera to the chosen view. It waits two seconds and repeats the kick
        /// without the one-second animation wait, then eases the camera in over three steps.
        /// </summary>
        public IEnumerator replay()
    {
         flik=true;
        // This local hides the force field, so the field keeps the live shot's value.
        Vector2 force = rep;
        
            tempBall.transform.position=ball_loc;
            tempBall.transform.rotation=ball_rot;
            swingFactor =rep_swingFactor;
            swingType =rep_swingType;
            
            // View 1 sits 20 units to the ball's -x side at height 2.86, turned 80 degrees; view 3
            // mirrors it at +20 and 280. View 2 is 10 up and 10 back in z, pitched 30 degrees
            // down. Each move takes 2 s, matching the wait below.
            if(camview==1)
        {
            gameObject.transform.rotation = Quaternion.Euler(1.22f, 80, 0);
            iTween.MoveTo(this.gameObject, new Vector3(tempBall.transform.position.x-20, 2.86f, tempBall.transform.position.z), 2f);
        }
        else if(camview==2)
        {
            gameObject.transform.rotation = Quaternion.Euler(30, 0, 0);
            iTween.MoveTo(this.gameObject, new Vector3(tempBall.transform.position.x, 10, tempBall.transform.position.z-10), 2f);

        }
        else if(camview==3)
        {
            gameObject.transform.rotation = Quaternion.Euler(1.22f, 280, 0);
            iTween.MoveTo(this.gameObject, new Vector3(tempBall.transform.position.x+20, 2.86f, tempBall.transform.position.z), 2f);
        }

        yield return new WaitForSeconds(2);
        // The same guard as doAction's Player branch.
        if (force.magnitude > 70 && force.y > 0)
        {
            if (PlayerPrefs.GetString(Constants.SOUND).Equals("ON"))
            GetComponent<AudioSource>().PlayOneShot(kick);


            force.x = Mathf.Clamp(force.x, -100, 100);
                    force.y = Mathf.Clamp(force.y, 0, 800);

					float forceY = force.y/40;

                    Debug.Log ("After   : "+(force.x/10)+" :: "+forceY+" :: "+(9+ball_loc.z/6));
                    
            Vector3 cameraRelativeFwd = tempBall.transform.TransformDirection((force.x / 10), Mathf.Clamp(forceY, 3, 6), 9+ball_loc.z/6);
                    
            // Replay pushes as the live shot did: along dirArrow with forceAdd under newControl,
            // else cameraRelativeFwd times 400.
            if (newControl)
                tempBall.GetComponent<Rigidbody>().AddForce((dirArrow.transform.forward+new Vector3(0,0.1f,0)) * forceAdd);
            else
                tempBall.GetComponent<Rigidbody>().AddForce(cameraRelativeFwd * 400);

            if (swingEffect)
                    {
                        StartCoroutine(AddSwingEffect(0.8f, (int)(swingFactor * 10)));
                        StartCoroutine(AddSwingEffect(0.1f, (int)(swingFactor * 20)));
                        StartCoroutine(AddSwingEffect(0.12f, (int)(swingFactor * 30)));
                        StartCoroutine(AddSwingEffect(0.14f, (int)(swingFactor * 40)));
                        StartCoroutine(AddSwingEffect(0.16f, (int)(swingFactor * 50)));
                        StartCoroutine(AddSwingEffect(0.18f, (int)(swingFactor * 60)));
                        StartCoroutine(AddSwingEffect(0.20f, (int)(swingFactor * 70)));
                        StartCoroutine(AddSwingEffect(0.22f, (int)(swingFactor * 80)));
                        StartCoroutine(AddSwingEffect(0.28f, (int)(swingFactor * 60)));
                        StartCoroutine(AddSwingEffect(0.30f, (int)(swingFactor * 50)));

                        StartCoroutine(AddSwingEffect(0.32f, (int)(swingFactor * 40)));
                        StartCoroutine(AddSwingEffect(0.34f, (int)(swingFactor * 30)));
                        StartCoroutine(AddSwingEffect(0.36f, (int)(swingFactor * 20)));
                        StartCoroutine(AddSwingEffect(0.38f, (int)(swingFactor * 10)));

                    }

            tempBall.GetComponent<RotateAround>().enabled=true;

            // After the kick, the side views close in to 18, 16 and then 14 units at about 0.3,
            // 0.5 and 0.7 s, while the top view drops from height 10 to 8.5 to 7. Each target uses
            // the ball's position at that moment.
            if(camview==1)
        {
            yield return new WaitForSeconds(0.3f);
            iTween.MoveTo(this.gameObject, new Vector3(tempBall.transform.position.x-18, 2.86f, tempBall.transform.position.z), 4f);
            yield return new WaitForSeconds(0.2f);
            iTween.MoveTo(this.gameObject, new Vector3(tempBall.transform.position.x-16, 2.86f, tempBall.transform.position.z), 3f);
            yield return new WaitForSeconds(0.2f);
            iTween.MoveTo(this.gameObject, new Vector3(tempBall.transform.position.x-14, 2.86f, tempBall.transform.position.z), 2f);

        }
        else if(camview==2)
        {
            yield return new WaitForSeconds(0.3f);
            iTween.MoveTo(this.gameObject, new Vector3(tempBall.transform.position.x, 10, tempBall.transform.position.z-10), 4f);
            yield return new WaitForSeconds(0.2f);
            iTween.MoveTo(this.gameObject, new Vector3(tempBall.transform.position.x, 8.5f, tempBall.transform.position.z-10), 3f);
            yield return new WaitForSeconds(0.2f);
            iTween.MoveTo(this.gameObject, new Vector3(tempBall.transform.position.x, 7, tempBall.transform.position.z-10), 2f);

        }
        else if(camview==3)
        {
            yield return new WaitForSeconds(0.3f);
            iTween.MoveTo(this.gameObject, new Vector3(tempBall.transform.position.x+18, 2.86f, tempBall.transform.position.z), 4f);
            yield return new WaitForSeconds(0.2f);
            iTween.MoveTo(this.gameObject, new Vector3(tempBall.transform.position.x+16, 2.86f, tempBall.transform.position.z), 3f);
            yield return new WaitForSeconds(0.2f);
            iTween.MoveTo(this.gameObject, new Vector3(tempBall.transform.position.x+14, 2.86f, tempBall.transform.position.z), 2f);

        }

        }
           
    }

    /// <summary>
    /// Draws in 1280x800 units: the replay camera picker, the replay badge and button, the
    /// countdown image and the wind indicator.
    /// </summary>
    public void OnGUI()
    {
// Scale factors map reference units to pixels; on 1920x1200 both are 1.5, so x 1280 lands at 1920.
float rx = Screen.width / native_width;
        float ry = Screen.height / native_height;
 GUI.matrix = Matrix4x4.TRS(new Vector3(0,0, 0), Quaternion.identity,new Vector3(rx, ry, 1));
       

       if(rep_button && !ModeController.isGamePaused && !ModeController.isGameOver && showReplyCams)
        {
            GUI.Box (new Rect(0,0,native_width,native_height),string.Empty);

GUI.DrawTexture(new Rect(native_width/2-replay_large.width/2,native_height/2-replay_large.height/2-60,replay_large.width,replay_large.height),replay_large);
            
            // Each button picks a camera, closes the picker, marks and counts the replay, sends
            // replayy to the object named ModeController, hides all target objects and starts
            // replay. The buttons use skin custom styles 10, 11 and 12, so guiSkin needs at least
            // 13.
            if (GUI.Button(new Rect(native_width/2-left_cam.width/2-220,450,left_cam.width,left_cam.height+40), string.Empty,guiSkin.customStyles[10]))
        {
            camview=1;
            showReplyCams= false;
            isreplay = true;
            rep_button = false;
            repcount++;
			
			GameObject game= GameObject.Find("ModeController");
			game.SendMessage("replayy",string.Empty);		
            
            clok.SetActive(false);
            target.SetActive(false);
            med_target.SetActive(false);
            small_target.SetActive(false);
            plus_ten.SetActive(false);
            
            StartCoroutine (replay());

        }

        if (GUI.Button(new Rect(native_width/2-top_cam.width/2,450,top_cam.width,top_cam.height+40), string.Empty,guiSkin.customStyles[11]))
        {
            camview=2;
            showReplyCams= false;
            isreplay = true;
            rep_button = false;
            repcount++;
			GameObject game= GameObject.Find("ModeController");
			game.SendMessage("replayy",string.Empty);
           
            clok.SetActive(false);
            target.SetActive(false);
            med_target.SetActive(false);
            small_target.SetActive(false);
            plus_ten.SetActive(false);
            
            StartCoroutine (replay());

        }

        if (GUI.Button(new Rect(native_width/2-rite_cam.width/2+250,450,rite_cam.width,rite_cam.height+40), string.Empty,guiSkin.customStyles[12]))
        {
            camview=3;
            showReplyCams= false;
            isreplay = true;
            rep_button = false;
            repcount++;
			GameObject game= GameObject.Find("ModeController");
			game.SendMessage("replayy",string.Empty);
          
            clok.SetActive(false);
            target.SetActive(false);
            med_target.SetActive(false);
            small_target.SetActive(false);
            plus_ten.SetActive(false);
            
            StartCoroutine (replay());

        }
        }

        // The small badge stays in the top-right corner for the rest of a replay, because only
        // InstantiateBallRandomly clears isreplay.
        if (repcount != 0 && isreplay && !showReplyCams)
        {

            GUI.DrawTexture(new Rect(native_width-replay_small.width-20,20, replay_small.width, replay_small.height), replay_small);

        }

        // While a replay is offered, its button in the same corner opens the camera picker.
        if (rep_button && !ModeController.isGamePaused && !ModeController.isGameOver && !showReplyCams)
            if (GUI.Button(new Rect(native_width-replay_btn.width-20,20, replay_btn.width, replay_btn.height), replay_btn))
                showReplyCams = true;
        

        // Before play starts, the current countdown texture is centred on screen, except while
        // paused.
        if (!canPlayNow && !ModeController.isGamePaused)
        GUI.DrawTexture(new Rect((native_width - timeGoCurrTex.width)/2, (native_height - timeGoCurrTex.height)/2, timeGoCurrTex.width, timeGoCurrTex.height), timeGoCurrTex);

     // Shown only during live play. In Player mode, swingType 0 puts wind_left at the right edge
     // and 1 puts wind_rite at the left edge; other modes swap sides. The label writes swingFactor
     // 1.5 as "1.50".
     if (!ModeController.isGameOver && !ModeController.isGamePaused && ModeController.playgame && !isreplay && !showReplyCams)
        if (swingType == 0)
        {
            if (Mode == gameMode.Player)
            {
                GUI.DrawTexture(new Rect(native_width - wind_left.width - 20, native_height / 2 - wind_left.height / 2, wind_left.width, wind_left.height), wind_left);
                GUI.Label(new Rect(native_width - wind_left.width + 30, native_height / 2 - wind_left.height / 2, wind_left.width - 55, wind_left.height), Mathf.FloorToInt(swingFactor).ToString()+"."+Mathf.FloorToInt((swingFactor % 1) * 100).ToString("00"), contentCenterStyle);

            }
            else
            {
                GUI.DrawTexture(new Rect(20, native_height / 2 - wind_rite.height / 2, wind_rite.width, wind_rite.height), wind_rite);
                GUI.Label(new Rect(20, native_height / 2 - wind_rite.height / 2, wind_rite.width - 45, wind_rite.height), Mathf.FloorToInt(swingFactor).ToString()+"."+Mathf.FloorToInt((swingFactor % 1) * 100).ToString("00"), contentCenterStyle);
            }

        }
        else
        {
            if (Mode == gameMode.Player)
            {
                GUI.DrawTexture(new Rect(20, native_height / 2 - wind_rite.height / 2, wind_rite.width, wind_rite.height), wind_rite);
                GUI.Label(new Rect(20, native_height / 2 - wind_rite.height / 2, wind_rite.width - 45, wind_rite.height), Mathf.FloorToInt(swingFactor).ToString()+"."+Mathf.FloorToInt((swingFactor % 1) * 100).ToString("00"), contentCenterStyle);

            }
            else
            {
                GUI.DrawTexture(new Rect(native_width - wind_left.width - 20, native_height / 2 - wind_left.height / 2, wind_left.width, wind_left.height), wind_left);
                GUI.Label(new Rect(native_width - wind_left.width + 30, native_height / 2 - wind_left.height / 2, wind_left.width - 55, wind_left.height), Mathf.FloorToInt(swingFactor).ToString()+"."+Mathf.FloorToInt((swingFactor % 1) * 100).ToString("00"), contentCenterStyle);
            }
        }

    }
    /// <summary>
    /// Calls missedReset by name after one second.
    /// </summary>
    public  void invokeMissedReset()
    {
        print("123");
        Invoke("missedReset",1);
    }
    /// <summary>
    /// Counts the miss in HowBouncy.mis_count. Only on the first count does it set HowBouncy.miss,
    /// after a two-second wait unless a replay is running, which lets Update destroy the ball and
    /// respawn. Later counts leave miss alone.
    /// </summary>
    public IEnumerator missedReset()
    {
     print("missedReset is invoked");
     HowBouncy.mis_count++;
     if(HowBouncy.mis_count<=1)
     {
     if(!isreplay)
     yield return new WaitForSeconds(2);
     HowBouncy.miss=true;
     }

    }
        
}
