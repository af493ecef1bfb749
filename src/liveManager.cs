/*
 * Runs a timed AR live show from one clock, masterTime, which Update advances by the frame delta
 * only while nothing holds a pause. Each frame, Update walks a descending else-if chain of time
 * thresholds. One-shot cues are gated by per-section counters, so they fire once and in order, at
 * most one per frame. They spawn prefabs under arParent through ARInstantiate and call sound, UI
 * and animation methods. Pausing has two sources, a user call and loss of triggerObj, and
 * pause/play freeze or resume the animator, music and every particle system tagged timeManaged_A
 * to D. Palette IDs index the four 8-colour tables; the change*Color methods cycle them and
 * updatePalette recolours only the groups whose ID changed.
 */
using UnityEngine;

public class liveManager : MonoBehaviour {

    /// <summary>
    /// Offset between masterTime and music time: the BGM cue fires at masterTime 7, and
    /// representLyrics subtracts this value so its thresholds are positions in the music.
    /// </summary>
    public const float bgmQue = 7f;
    public bool isLyrics = true;

    /// <summary>
    /// Passed negated (0.5) as the fourth-from-last argument of spr.addText in setLyrics.
    /// </summary>
    private const float lyricOffset = -0.5f;

    public GameObject arParent;
	public SpriteScript spr;
	/// <summary>
	/// Show clock in seconds, the single source of timing for all cues and lyrics; it only advances
	/// in Update past the pause checks.
	/// </summary>
	public float masterTime;
    private bool isLiveEnd = false;

    /// <summary>
    /// Indices 0..7 into the palette tables; the change*Color methods keep them in range with % 8.
    /// </summary>
    public int paletteID_A = 1;
    public int paletteID_B = 2;
    public int paletteID_C = 7;
    public int paletteID_Stage = 7;
    public int paletteID_Cylume = 7;

    /// <summary>
    /// Last IDs applied by updatePalette; a group is recoloured only when its current ID differs
    /// from its previous one.
    /// </summary>
    private int previousID_A = 1;
    private int previousID_B = 2;
    private int previousID_C = 7;
    private int previousID_Stage = 7;
    private int previousID_Cylume = 7;

    /// <summary>
    /// Progress counters, one per song section; each cue in Update checks for one exact value and
    /// increments it, so a section's cues run strictly in sequence.
    /// </summary>
    private int flagOpening = 0;
    private int flagVerseA1 = 0;
    private int flagVerseA2 = 0;
    private int flagVerseB = 0;
    private int flagChorusA = 0;
    private int flagChorusB = 0;

    /// <summary>
    /// Only its enabled state is read; a disabled renderer pauses the show until it is enabled
    /// again.
    /// </summary>
    public Renderer triggerObj;
    /// <summary>
    /// Edge detector, so the lost/found handling in Update runs once per transition rather than
    /// every frame.
    /// </summary>
    private bool triggerPause = false;

    /// <summary>
    /// Set and cleared by pause(true) and play(true); kept separate from isPauseByTrigger so that
    /// regaining the trigger does not undo a pause the user asked for.
    /// </summary>
    public bool _isPausing;
    private bool isPauseByTrigger = false;
    public bool isRecognized = false;

    /// <summary>
    /// Each table has eight entries, matching the % 8 cycling of the palette IDs.
    /// </summary>
    public static Color[] paletteA = new Color[] {
        new Color(164f / 255f, 255f / 255f, 252f / 255f, 255f / 255f), //cyan
        new Color(164f / 255f, 168f / 255f, 255f / 255f, 255f / 255f), //blue
        new Color(237f / 255f, 164f / 255f, 255f / 255f, 255f / 255f), //purple
        new Color(255f / 255f, 164f / 255f, 164f / 255f, 255f / 255f), //red
        new Color(255f / 255f, 209f / 255f, 164f / 255f, 255f / 255f), //orange
        new Color(255f / 255f,  256f / 255f, 164f / 255f, 255f / 255f), //yellow
        new Color(152f / 255f, 234f / 255f, 143f / 255f, 255f / 255f), //lightgreen
        new Color(128f / 255f, 255f / 255f, 203f / 255f, 255f / 255f) //aqua
    };

    public static Color[] paletteB = new Color[] {
        new Color(72f / 255f, 255f / 255f, 249f / 255f, 255f / 255f), //cyan
        new Color(72f / 255f, 81f / 255f, 255f / 255f, 255f / 255f), //blue
        new Color(218f / 255f, 72f / 255f, 255f / 255f, 255f / 255f), //purple
        new Color(255f / 255f, 72f / 255f, 72f / 255f, 255f / 255f), //red
        new Color(255f / 255f, 162f / 255f, 72f / 255f, 255f / 255f), //orange
        new Color(255f / 255f, 236f / 255f, 72f / 255f, 255f / 255f), //yellow
        new Color(48f / 255f, 212f / 255f, 31f / 255f, 255f / 255f), //lightgreen
        new Color(0f / 255f, 255f / 255f, 150f / 255f, 255f / 255f) //aqua
    };

    public static Color[] paletteCylume = new Color[] {
        new Color(166f / 255f, 255f / 255f, 250f / 255f, 255f / 255f), //cyan
        new Color(116f / 255f, 123f / 255f, 255f / 255f, 255f / 255f), //blue
        new Color(227f / 255f, 116f / 255f, 255f / 255f, 255f / 255f), //purple
        new Color(255f / 255f, 116f / 255f, 116f / 255f, 255f / 255f), //red
        new Color(255f / 255f, 184f / 255f, 116f / 255f, 255f / 255f), //orange
        new Color(255f / 255f, 241f / 255f, 116f / 255f, 255f / 255f), //yellow
        new Color(98f / 255f, 22f / 255f, 85f / 255f, 255f / 255f), //lightgreen
        new Color(113f / 255f, 255f / 255f, 161f / 255f, 255f / 255f) //aqua
    };

    public static Color[] paletteStage = new Color[] {
        new Color(166f / 255f, 255f / 255f, 250f / 255f, 255f / 255f), //cyan
        new Color(116f / 255f, 123f / 255f, 255f / 255f, 255f / 255f), //blue
        new Color(227f / 255f, 116f / 255f, 255f / 255f, 255f / 255f), //purple
        new Color(255f / 255f, 116f / 255f, 116f / 255f, 255f / 255f), //red
        new Color(255f / 255f, 184f / 255f, 116f / 255f, 255f / 255f), //orange
        new Color(255f / 255f, 241f / 255f, 116f / 255f, 255f / 255f), //yellow
        new Color(98f / 255f, 22f / 255f, 85f / 255f, 255f / 255f), //lightgreen
        new Color(113f / 255f, 255f / 255f, 161f / 255f, 255f / 255f) //aqua
    };

    /// <summary>
    /// With the default -7, debugStart sets masterTime to 0, so the show starts from the beginning
    /// and plays no music early.
    /// </summary>
    private float debugStartTime = -7f;

	/// <summary>
	/// Pins the frame rate to 60; the per-frame easing in livescreenScript depends on it.
	/// </summary>
	void Start () {
        Application.targetFrameRate = 60;

        masterTime = 0f;
        _isPausing = false;
        debugStart();
    }

    /// <summary>
    /// Sets masterTime so that music time equals debugStartTime. Only a positive value starts the
    /// BGM at that position, and only above 1.1 does it create mikuInstance up front. The section
    /// counters are not advanced here.
    /// </summary>
    private void debugStart() {
        masterTime = debugStartTime + bgmQue;
        if (debugStartTime > 0f) {
            bgm = this.gameObject.GetComponent<soundScript>().playSound_position(0, debugStartTime);
            if (debugStartTime > 1.1f) {
                mikuInstance = (GameObject)Instantiate(miku, new Vector3(0, 29358.42f, 0), Quaternion.AngleAxis(180f, Vector3.up));
            }
        }
    }
 
	/// <summary>
	/// While triggerObj is disabled, the method returns before the clock moves. Once enabled, it
	/// also returns while either pause source is active. Otherwise it adds the frame delta and runs
	/// at most one cue, checked from the latest time backward.
	/// </summary>
	void Update () {
        // Handles the first frame after the trigger renderer is disabled.
        if (!triggerObj.enabled) {
            if (!triggerPause) {
                isRecognized = false;
                spr.deleteUI("btnPhotomode");
                // The guide is shown only when the user has not paused and the show has not ended.
                if (!_isPausing && !isLiveEnd) { GameObject.FindWithTag("main").GetComponent<SpriteScript>().addUI("guid", "lblGuid", 360, 640, -1, 0, 0, true,false,0.2f); }
                // pause must run before isPauseByTrigger is set, because pause returns early once
                // that flag is true and would skip freezing the animator, music and particles.
                pause(false);
                isPauseByTrigger = true;
                triggerPause = true;
            }
            return;
        } else {
            if (triggerPause) {
                isRecognized = true;
                // The photo-mode button reappears only after a previous run reached the 91.5 s
                // cue, which stores wasLive = 1, and only while the show is live and not paused by
                // the user.
                if (PlayerPrefs.GetInt("wasLive") == 1 && !isLiveEnd && !_isPausing) { spr.addUI("btnPhotomode", "btnPhotomode", 600, 96, 0, 0, 0, true, true, 0f); }
                GameObject.FindWithTag("main").GetComponent<SpriteScript>().deleteUI("guid");
                // Cleared before play(false), because play returns early while the flag is true.
                // play still stays paused if _isPausing is set.
                isPauseByTrigger = false;
                play(false);
                triggerPause = false;
            }
            if (_isPausing || isPauseByTrigger) { return; }
        }
        
		// Frame-time advance: masterTime goes from 0 to the 96 s end in about 96 s of unpaused
		// time.
		masterTime += Time.deltaTime;
        // Checked first so the end wins over every later cue. isLiveEnd makes the end object and
        // the scene change happen once, and also stops the guide and photo button from
        // reappearing.
        if (masterTime >= 96f && !isLiveEnd) {
            isLiveEnd = true;
            Instantiate(liveEnd);
            GameObject.FindWithTag("main").GetComponent<UIManager_method>().changeScene(7);
        } else if ((masterTime >= 90.25f) && (flagChorusB == 6)) {
            ARInstantiate(fx_fadeC, fx_fadeC.transform.position, Quaternion.identity);
            flagChorusB++;
        } else if ((masterTime >= 90f) && (flagChorusB == 5)) {
            ARInstantiate(fx_fadeB, fx_fadeB.transform.position, Quaternion.identity);
            flagChorusB++;
        } else if ((masterTime >= 91.5f) && (flagChorusB == 7)) {
            PlayerPrefs.SetInt("wasLive", 1);
            ARInstantiate(thankyou, thankyou.transform.position, Quaternion.identity);
            Destroy(mikuInstance);
            Destroy(GameObject.Find("mikuStage(Clone)"));
            flagChorusB++;
        } else if ((masterTime >= 89.8f) && (flagChorusB == 4)) {
            ARInstantiate(fx_constration, fx_constration.transform.position, Quaternion.identity);
            flagChorusB++;
        } else if (masterTime >= 89.5f && (flagChorusB == 3)) {
            ARInstantiate(fx_fadeA, fx_fadeA.transform.position, Quaternion.identity);
            flagChorusB++;
        } else if (masterTime >= 89f && (flagChorusB == 2)) {
            // This depends on the arena spawned at 58 s still existing under the name
            // Arena(Clone).
            GameObject.Find("Arena(Clone)").GetComponent<arenaScript>().fade();
            flagChorusB++;
        } else if (masterTime >= 85.7f && (flagChorusB == 1)) {
            mikuInstance.GetComponent<mikuScript>().wink();
            flagChorusB++;
        } else if (masterTime >= 82.1f && (flagChorusB == 0)) {
            mikuInstance.GetComponent<mikuScript>().setTwinkle(true, false);
            flagChorusB++;
        } else if ((masterTime >= 71.1f) && (flagChorusA == 4)) {
            ARInstantiate(fx_jump, fx_jump.transform.position, Quaternion.identity);
            flagChorusA++;
        } else if (masterTime >= 68.1f && (flagChorusA == 3)) {
            mikuInstance.GetComponent<mikuScript>().setTwinkle(true, false);
            flagChorusA++;
        } else if (masterTime >= 64.7f && (flagChorusA == 2)) {
            mikuInstance.GetComponent<mikuScript>().setTwinkle(true, false);
            // This cue makes two setTwinkle calls with different second arguments in the same
            // frame.
            mikuInstance.GetComponent<mikuScript>().setTwinkle(true, true);
            flagChorusA++;
        } else if (masterTime >= 61.2f && (flagChorusA == 1)) {
            mikuInstance.GetComponent<mikuScript>().setTwinkle(true, false);
            flagChorusA++;
        } else if (masterTime >= 58f && (flagChorusA == 0)) {
            ARInstantiate(arena, arena.transform.position, Quaternion.AngleAxis(30f,Vector3.up));
            flagChorusA++;
        } else if (masterTime >= 54.1f && (flagVerseB == 11)) {
            ARInstantiate(fx_star, new Vector3(-64.00317f, 161.5043f, 217.7705f), Quaternion.identity);
            flagVerseB++;
        } else if (masterTime >= 53.7f && (flagVerseB == 10)) {
            ARInstantiate(fx_star, new Vector3(177.0327f, 161.5043f, 74.65021f), Quaternion.identity);
            flagVerseB++;
        } else if (masterTime >= 53.3f && (flagVerseB == 9)) {
            ARInstantiate(fx_star, new Vector3(177.0327f, 161.5043f, -74.65021f), Quaternion.identity);
            flagVerseB++;
        } else if (masterTime >= 53f && (flagVerseB == 8)) {
            ARInstantiate(fx_ambientD, fx_ambientD.transform.position, Quaternion.identity);
            flagVerseB++;
        } else if (masterTime >= 52.9f && (flagVerseB == 7)) {
            ARInstantiate(fx_star, new Vector3(-64.00317f, 161.5043f, -217.7705f), Quaternion.identity);
            flagVerseB++;
        } else if (masterTime >= 52.4f && (flagVerseB == 6)) {
            ARInstantiate(fx_digitalV, new Vector3(-64.00317f, 161.5043f, 217.7705f), Quaternion.identity);
            flagVerseB++;
        } else if (masterTime >= 52f && (flagVerseB == 5)) {
            ARInstantiate(fx_digitalV, new Vector3(177.0327f, 161.5043f, 74.65021f), Quaternion.identity);
            flagVerseB++;
        } else if (masterTime >= 51.6f && (flagVerseB == 4)) {
            ARInstantiate(fx_digitalV, new Vector3(177.0327f, 161.5043f, -74.65021f), Quaternion.identity);
            flagVerseB++;
        } else if (masterTime >= 51.2f && (flagVerseB == 3)) {
            ARInstantiate(fx_digitalV, new Vector3(-64.00317f, 161.5043f, -217.7705f), Quaternion.identity);
            flagVerseB++;
        } else if (masterTime >= 49.2f && (flagVerseB == 2)) {
            ARInstantiate(fx_digital, fx_digital.transform.position, Quaternion.identity);
            flagVerseB++;
        } else if (masterTime >= 46.5f && (flagVerseB == 1)) {
            ARInstantiate(fx_hand, fx_hand.transform.position, Quaternion.identity);
            flagVerseB++;
        } else if (masterTime >= 43.8f && (flagVerseB == 0)) {
            ARInstantiate(fx_digital, fx_digital.transform.position, Quaternion.identity);
            flagVerseB++;
        } else if (masterTime >= 43.2f && (flagVerseA2 == 5)) {
            ARInstantiate(fx_ambientC, fx_ambientC.transform.position, Quaternion.identity);
            flagVerseA2++;
        } else if (masterTime >= 42.7f && (flagVerseA2 == 4)) {
            // Resets mikuInstance to the origin, moves it along its local axes, and then parents
            // it under arParent. Assigning transform.parent keeps the resulting world position.
            mikuInstance.transform.position = Vector3.zero;
            mikuInstance.transform.Translate(new Vector3(0f, 26f, 145.6187f));
            mikuInstance.transform.parent = arParent.transform;
            mikuInstance.GetComponent<mikuScript>().hideAndShow();
            flagVerseA2++;
        } else if (masterTime >= 42.5f && (flagVerseA2 == 3)) {
            // Clears the screen spawned at 13.8 s and the offScreens object just before
            // mikuInstance is repositioned at 42.7 s.
            Destroy(GameObject.Find("mikuScreen(Clone)"));
            Destroy(offScreens);
            flagVerseA2++;
        } else if (masterTime >= 41f && (flagVerseA2 == 2)) {
            ARInstantiate(fx_mikuArise, fx_mikuArise.transform.position, Quaternion.identity);
            flagVerseA2++;
        } else if (masterTime >= 36.5f && (flagVerseA2 == 1)) {
            ARInstantiate(mikuStage, mikuStage.transform.position, Quaternion.identity);
            GameObject.FindWithTag("mikuStage").GetComponent<mikuStageScript>().setColor(paletteID_Stage);
            flagVerseA2++;
        } else if (masterTime >= 30f && (flagVerseA2 == 0)) {
            ARInstantiate(fx_beatA, fx_beatA.transform.position, Quaternion.AngleAxis(-90f,Vector3.right));
            ARInstantiate(fx_ambientB, fx_ambientB.transform.position, Quaternion.identity);
            flagVerseA2++;
        } else if (masterTime >= 27.5f && (flagVerseA1 == 13)) {
            ARInstantiate(fx_drop, fx_drop.transform.position, Quaternion.identity);
            flagVerseA1++;
            // Disables the box script after the last verse-A cue, which stops the repeated open()
            // calls from the 9 s branch.
            brivivanBox.GetComponent<boxScript>().enabled = false;

        } else if (masterTime >= 25.2f && (flagVerseA1 == 12)) {
            ARInstantiate(fx_line, new Vector3(25f, 0f, -45f), Quaternion.identity);
            flagVerseA1++;
        } else if (masterTime >= 25.0f && (flagVerseA1 == 11)) {
            ARInstantiate(fx_line, new Vector3(25f, 0f, 45f), Quaternion.identity);
            flagVerseA1++;
        } else if (masterTime >= 24.3f && (flagVerseA1 == 10)) {
            ARInstantiate(fx_love, fx_love.transform.position, Quaternion.identity);
            flagVerseA1++;
        } else if (masterTime >= 24.1f && (flagVerseA1 == 9)) {
            ARInstantiate(fx_line, new Vector3(72f, 0f, -25f), Quaternion.identity);
            flagVerseA1++;
        } else if (masterTime >= 23.9f && (flagVerseA1 == 8)) {
            ARInstantiate(fx_line, new Vector3(72f, 0f, 25f), Quaternion.identity);
            flagVerseA1++;
        } else if (masterTime >= 23.2f && (flagVerseA1 == 7)) {
            ARInstantiate(fx_dream, fx_dream.transform.position, Quaternion.identity);
            flagVerseA1++;
        } else if (masterTime >= 22.5f && (flagVerseA1 == 6)) {
            ARInstantiate(fx_screenNoise, fx_screenNoise.transform.position, Quaternion.identity);
            flagVerseA1++;
        } else if (masterTime >= 20.5f && (flagVerseA1 == 5)) {
            ARInstantiate(fx_drop, fx_drop.transform.position, Quaternion.identity);
            flagVerseA1++;
        } else if (masterTime >= 18.4f && (flagVerseA1 == 4)) {
            ARInstantiate(fx_line, new Vector3(72f, 0f, 25f), Quaternion.identity);
            flagVerseA1++;
        } else if (masterTime >= 18.2f && (flagVerseA1 == 3)) {
            ARInstantiate(fx_line, new Vector3(72f, 0f, -25f), Quaternion.identity);
            flagVerseA1++;
        } else if (masterTime >= 17.2f && flagVerseA1 == 2) {
            ARInstantiate(fx_line, new Vector3(25f, 0f, -45f), Quaternion.identity);
            flagVerseA1++;
        } else if (masterTime >= 17f && flagVerseA1 == 1) {
            ARInstantiate(fx_line, new Vector3(25f, 0f, 45f), Quaternion.identity);
            flagVerseA1++;
        } else if (masterTime >= 13.8f && flagVerseA1 == 0) {
            ARInstantiate(mikuScreen, mikuScreen.transform.position, Quaternion.identity);
            ARInstantiate(boxProjector, boxProjector.transform.position, Quaternion.identity);
            ARInstantiate(fx_ambientA, fx_ambientA.transform.position, Quaternion.identity);
            flagVerseA1++;
        } else if (masterTime >= 9f) {
            brivivanBox.GetComponent<boxScript>().open();
            spr.deleteUI("title");
        } else if (masterTime >= bgmQue && flagOpening == 5) {
            bgm = this.gameObject.GetComponent<soundScript>().playSound(5);
            flagOpening++;
        } else if (masterTime >= 6.2f && flagOpening == 4) {
            this.gameObject.GetComponent<soundScript>().playSound(3);
            flagOpening++;
        } else if (masterTime >= 6f && flagOpening == 3) {
            ARInstantiate(fx_boxopen, fx_boxopen.transform.position, Quaternion.identity);
            flagOpening++;
        } else if (masterTime >= 3.5f) {
            brivivanBox.GetComponent<boxScript>().blink();
        } else if (masterTime >= 2f && flagOpening == 2) {
            brivivanBox.GetComponent<boxScript>().shake(0.3f);
            flagOpening++;
        } else if (masterTime >= 0f && flagOpening == 1) {
            mikuInstance = (GameObject)Instantiate(miku, new Vector3(0, 29358.42f, 0), Quaternion.AngleAxis(180f, Vector3.up));
            mikuInstance.transform.Translate(new Vector3(0f,0f, 45.6187f));
            flagOpening++;
        } else if(masterTime >= 0f && flagOpening == 0) {
            spr.addUI("title","titleLogo",360,1092,50f,0,0,true,true,0f);
            this.gameObject.GetComponent<soundScript>().playSound(4);
            flagOpening++;
        }
        // Runs each unpaused frame so the displayed line follows masterTime.
        representLyrics();
	}


    /// <summary>
    /// This is null until the 0 s cue or debugStart creates it. pause and play check it for null,
    /// but the cue branches call it without a check.
    /// </summary>
    private GameObject mikuInstance;
    public GameObject fx_line;
    public GameObject fx_drop;
    public GameObject fx_beatA;
    public GameObject fx_mikuArise;
    public GameObject fx_screenNoise;
    public GameObject fx_ambientA;
    public GameObject fx_ambientB;
    public GameObject fx_ambientC;
    public GameObject fx_ambientD;
    public GameObject fx_jump;
    public GameObject fx_digital;
    public GameObject fx_dream;
    public GameObject fx_love;
    public GameObject fx_fadeA;
    public GameObject fx_fadeB;
    public GameObject fx_fadeC;
    public GameObject fx_star;
    public GameObject fx_digitalV;
    public GameObject fx_constration;
    public GameObject fx_hand;
     
    public GameObject liveEnd;
    public GameObject arena;
    public GameObject thankyou;

    /// <summary>
    /// Spawns a prefab at the XZ-swapped position, with the rotation left as given. It parents the
    /// copy under arParent, so it moves with that object.
    /// </summary>
    private void ARInstantiate(GameObject target, Vector3 pos, Quaternion q) {
        GameObject tmp = (GameObject)Instantiate(target, swapXZ(pos), q);
        tmp.transform.parent = arParent.transform;
        // Setting transform.parent keeps the world scale by rewriting localScale; this line then
        // reapplies the prefab's own scale relative to arParent.
        tmp.transform.localScale = target.transform.localScale;
    }

    /// <summary>
    /// Rotates a point 90° about Y by mapping (x, y, z) to (z, y, -x). For example, (25, 0, 45)
    /// becomes (45, 0, -25).
    /// </summary>
    private Vector3 swapXZ(Vector3 input) {
        return new Vector3(input.z, input.y, -input.x);
    }

    /// <summary>
    /// Compares each current ID with its stored previous value, recolours only the groups that
    /// changed, and then records all current IDs. The particle colour is written first and then
    /// colorUpdate is called on each object's shurikenDestructor.
    /// </summary>
    private void updatePalette() {
        GameObject[] targets;
        if (previousID_A != paletteID_A) {
            targets = GameObject.FindGameObjectsWithTag("timeManaged_A");
            for (int i = 0; i < targets.Length; i++) {
                targets[i].GetComponent<ParticleSystem>().startColor = paletteA[paletteID_A];
                targets[i].GetComponent<shurikenDestructor>().colorUpdate();
            }      
        }

        if (previousID_B != paletteID_B) {
            targets = GameObject.FindGameObjectsWithTag("timeManaged_B");
            for (int i = 0; i < targets.Length; i++) {
                targets[i].GetComponent<ParticleSystem>().startColor = paletteB[paletteID_B];
                targets[i].GetComponent<shurikenDestructor>().colorUpdate();
            }
        }

        if (previousID_C != paletteID_C) {
            targets = GameObject.FindGameObjectsWithTag("timeManaged_C");
            for (int i = 0; i < targets.Length; i++) {
                targets[i].GetComponent<ParticleSystem>().startColor = paletteB[paletteID_C];
                targets[i].GetComponent<shurikenDestructor>().colorUpdate();
            }
        }

        if (previousID_Cylume != paletteID_Cylume) {
            targets = GameObject.FindGameObjectsWithTag("timeManaged_D");
            for (int i = 0; i < targets.Length; i++) {
                targets[i].GetComponent<ParticleSystem>().startColor = paletteCylume[paletteID_Cylume];
                targets[i].GetComponent<shurikenDestructor>().colorUpdate();
            }
        }

        if (previousID_Stage != paletteID_Stage) {
            // The stage exists only from the 36.5 s cue onward, so the lookup can return null.
            if (GameObject.FindWithTag("mikuStage") != null) {
                GameObject.FindWithTag("mikuStage").GetComponent<mikuStageScript>().setColor(paletteID_Stage);
            }
            // Selects a tile by ID using integer division. ID 5 gives an offset of (0.2·1, 0.2 −
            // 1·0.2) = (0.2, 0), and ID 2 gives (0.4, 0.2).
            beamMat.SetTextureOffset("_MainTex", 
                new Vector2(0.2f*(paletteID_Stage%4),0.2f - (paletteID_Stage / 4) * 0.2f));
        }

        // Stored unconditionally, so a second call with unchanged IDs does nothing.
        previousID_A = paletteID_A;
        previousID_B = paletteID_B;
        previousID_C = paletteID_C;
        previousID_Cylume = paletteID_Cylume;
        previousID_Stage = paletteID_Stage;
    }

    public GameObject boxProjector;
    public GameObject offScreens;
    public GameObject brivivanBox;
    public GameObject fx_boxopen;

    public GameObject miku;
    public GameObject mikuStage;
	public GameObject mikuScreen;
    private float animationTime;

    private GameObject bgm;

    public Material stageMat;
    public Material beamMat;

    /// <summary>
    /// Freezes the animator speed, pauses the BGM, and pauses every particle system with the four
    /// time-managed tags. Particles spawned later are not affected, but Update spawns nothing while
    /// paused.
    /// </summary>
    public void pause(bool byUserOp) {
        if (byUserOp) { _isPausing = true; }
        // If the trigger already paused everything, a user pause only records _isPausing.
        if (isPauseByTrigger) { return; }
        if (mikuInstance != null) { mikuInstance.GetComponent<Animator>().speed = 0; }
        if (bgm != null) { bgm.GetComponent<soundEntityScript>().pause(); }
        GameObject[] targets = GameObject.FindGameObjectsWithTag("timeManaged_A");
        for (int i = 0; i < targets.Length; i++) { targets[i].GetComponent<ParticleSystem>().Pause(); }
        targets = GameObject.FindGameObjectsWithTag("timeManaged_B");
        for (int i = 0; i < targets.Length; i++) { targets[i].GetComponent<ParticleSystem>().Pause(); }
        targets = GameObject.FindGameObjectsWithTag("timeManaged_C");
        for (int i = 0; i < targets.Length; i++) { targets[i].GetComponent<ParticleSystem>().Pause(); }
        targets = GameObject.FindGameObjectsWithTag("timeManaged_D");
        for (int i = 0; i < targets.Length; i++) { targets[i].GetComponent<ParticleSystem>().Pause(); }
    }

    /// <summary>
    /// Reverses pause. A user resume clears _isPausing, but nothing resumes while the trigger is
    /// lost, and a trigger return does not resume while the user pause is set.
    /// </summary>
    public void play(bool byUserOp) {
        if (byUserOp) { _isPausing = false; }
        if (isPauseByTrigger) { return; }
        if (_isPausing) { return; }
        if (bgm != null) { bgm.GetComponent<soundEntityScript>().play(); }
        if (mikuInstance != null) { mikuInstance.GetComponent<Animator>().speed = 1; }
        GameObject[] targets = GameObject.FindGameObjectsWithTag("timeManaged_A");
        for (int i = 0; i < targets.Length; i++) { targets[i].GetComponent<ParticleSystem>().Play(); }
        targets = GameObject.FindGameObjectsWithTag("timeManaged_B");
        for (int i = 0; i < targets.Length; i++) { targets[i].GetComponent<ParticleSystem>().Play(); }
        targets = GameObject.FindGameObjectsWithTag("timeManaged_C");
        for (int i = 0; i < targets.Length; i++) { targets[i].GetComponent<ParticleSystem>().Play(); }
        targets = GameObject.FindGameObjectsWithTag("timeManaged_D");
        for (int i = 0; i < targets.Length; i++) { targets[i].GetComponent<ParticleSystem>().Play(); }
    }

    /// <summary>
    /// Either pause source counts; livescreenScript stops its scaling when this returns true.
    /// </summary>
    public bool isPausing() { return _isPausing || isPauseByTrigger; }

    /// <summary>
    /// Shows the line only when isLyrics is on. representLyrics deletes the previous text first, so
    /// when lyrics are off the screen stays blank.
    /// </summary>
    private void setLyrics(string lyric) {
        if (!isLyrics) { return; }
        spr.addText(lyric, 360, 1080, 10f, -lyricOffset,"lyrics");
    }

    /// <summary>
    /// Removes the old "lyrics" text and adds one line chosen by music time, which is masterTime
    /// minus bgmQue. For example, masterTime 20 gives 13 s, above 11.4 and below 16, which selects
    /// the second line. Before 9.1 s of music nothing is added.
    /// </summary>
    public void representLyrics() {
        spr.deleteText("lyrics");
        // Thresholds are checked from latest to earliest; empty strings clear the text during
        // gaps.
        if ((masterTime - bgmQue) > 81.5f) {
            setLyrics("");
        } else if ((masterTime - bgmQue) > 78.9f) {
            setLyrics("ぶれない eyeで");
        } else if ((masterTime - bgmQue) > 78.3f) {
            setLyrics("");
        } else if ((masterTime - bgmQue) > 76.3f) {
            setLyrics("夢にフォーカス（ヘイ！）");
        } else if ((masterTime - bgmQue) > 72.8f) {
            setLyrics("解る “my mind”（ウォウウォ　ウォウウォ）");
        } else if ((masterTime - bgmQue) > 65.8f) {
            setLyrics("好きなフォームで飛べたら\n何言われても no problem");
        } else if ((masterTime - bgmQue) > 62.4f) {
            setLyrics("ブルーなんか（whoo）　負けないで");
        } else if ((masterTime - bgmQue) > 58.8f) {
            setLyrics("魅せて bang bang（ウォウウォ　ウォウウォ）");
        } else if ((masterTime - bgmQue) > 55.4f) {
            setLyrics("踊れ girls（イェイイェ　イェイイェ）");
        } else if ((masterTime - bgmQue) > 51.9f) {
            setLyrics("歌え boys（ウォウウォ　ウォウウォ）");
        } else if ((masterTime - bgmQue) > 51.2f) {
            setLyrics("");
        } else if ((masterTime - bgmQue) > 47.6f) {
            setLyrics("見つけようね一緒に");
        } else if ((masterTime - bgmQue) > 43.7f) {
            setLyrics("デジタルワールド楽しんで");
        } else if ((masterTime - bgmQue) > 40.4f) {
            setLyrics("君の手を引きたいけど");
        } else if ((masterTime - bgmQue) > 36.7f) {
            setLyrics("液晶の壁越えて");
        } else if ((masterTime - bgmQue) > 36.6f) {
            setLyrics("");
        } else if ((masterTime - bgmQue) > 30.4f) {
            setLyrics("“自分”探し求めては彷徨っている");
        } else if ((masterTime - bgmQue) > 30f) {
            setLyrics("");
        } else if ((masterTime - bgmQue) > 22.5f) {
            setLyrics("君はヒューマン\ncrowdの波に流されず");
        } else if ((masterTime - bgmQue) > 22f) {
            setLyrics("");
        } else if ((masterTime - bgmQue) > 16f) {
            setLyrics("夢と愛とエナジーの滴　届けるよ");
        } else if ((masterTime - bgmQue) > 11.4f) {
            setLyrics("cloudの電脳世界から");
        } else if ((masterTime - bgmQue) > 9.1f) {
            setLyrics("僕はA.I.");
        }
    }

    /// <summary>
    /// Returns the current colour for a group tag. Any unknown tag gives black.
    /// </summary>
    public Color getCurrentColor(string tag) {
        switch (tag) {
            case "timeManaged_A": return paletteA[paletteID_A];
            case "timeManaged_B": return paletteB[paletteID_B];
            case "timeManaged_C": return paletteB[paletteID_C];
            case "timeManaged_D": return paletteCylume[paletteID_Cylume];
            case "stage": return paletteStage[paletteID_Stage];
            default: return Color.black;
        }
    }
    /// <summary>
    /// Advances all three effect IDs together and wraps 7 back to 0. updatePalette then recolours
    /// the live particles.
    /// </summary>
    public void changeEffectColor() {
        paletteID_A = (paletteID_A + 1) % 8;
        paletteID_B = (paletteID_B + 1) % 8;
        paletteID_C = (paletteID_C + 1) % 8;
        updatePalette();
    }

    /// <summary>
    /// Cycles the stage ID; updatePalette recolours the stage if it exists and moves the beam
    /// texture offset.
    /// </summary>
    public void changeStageColor() {
        paletteID_Stage = (paletteID_Stage + 1) % 8;
        updatePalette();
    }

    /// <summary>
    /// Cycles only the timeManaged_D group's palette index.
    /// </summary>
    public void changeLightColor() {
        paletteID_Cylume = (paletteID_Cylume + 1) % 8;
        updatePalette();
    }
}
