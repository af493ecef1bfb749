/*
 * Turns one tap or left click per frame into a call on the UIManager_method component of the ui
 * object. The handler is chosen by which rectangle of a 720 by 1280 reference layout the point
 * falls in. Update reads the screen size, then uses the mouse on the Windows player or the first
 * touch elsewhere, and tests the rectangles listed for the current sceneID in a fixed order. The
 * first hit records an index in buttonID and passes the raw screen coordinates on through a
 * one-line wrapper. With no touch present off Windows, or with the enabled field false, Update
 * calls upSceneUI on the same component instead.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
/// <summary>
/// Selects which switch case Update tests; only 0 through 7 have cases, so any other value means no
/// rectangle is ever hit, though upSceneUI still runs on the no-touch path.
/// </summary>
public int sceneID ;
/// <summary>
/// Object whose UIManager_method component receives every forwarded event; it is looked up with
/// GetComponent on each call, so the component must be on this object whenever a handler or
/// upSceneUI runs, or the call fails with a null reference.
/// </summary>
public GameObject ui;
/// <summary>
/// Copy of the first touch, assigned in Update only off the Windows player; only the touch branches
/// read it.
/// </summary>
Touch t;

/// <summary>
/// Read only in changeButtonID, together with its isVibrate argument.
/// </summary>
public bool vibrateSetting = true;
/// <summary>
/// While false, Update calls upSceneUI and returns before any hit test on every platform, the
/// Windows player included, because both the outer condition and the inner touch check test it.
/// </summary>
public bool enabled = true;

/// <summary>
/// Aspect ratio terms used only in Start to derive heightUnit from widthUnit.
/// </summary>
float HeightRatio = 9;
float WidthRatio = 16;
/// <summary>
/// Reference layout: every rectangle below is written in a portrait space 720 units wide
/// (baseWidth) and 1280 tall (baseHeight), whatever the real resolution.
/// </summary>
float baseHeight = 1280;
float baseWidth = 720;

/// <summary>
/// Start overwrites heightUnit, so its initial 1 holds only until Start runs.
/// </summary>
float widthUnit = 6.4f;
float heightUnit = 1;

/// <summary>
/// Real screen size in pixels, refreshed at the top of every Update before any conversion divides
/// by it.
/// </summary>
float sw;
float sh;

/// <summary>
/// Set by changeButtonID to the hit rectangle's place in the current scene's check order; the
/// values written run from 0 to 6, and the same number means different buttons in different scenes.
/// </summary>
int buttonID = -1; //0 - up; 1 - down

	void Start ()
	{
		// 6.4 * (9 / 16) = 3.6; because the ratio fields are floats, 9 / 16 gives 0.5625 rather
		// than the 0 that integer division would give.
		heightUnit = widthUnit * (HeightRatio / WidthRatio);
	}
	
	void Update ()
	{
		// Read every frame so that a window resize or rotation shows up in the next hit test.
		sw = Screen.width;
		sh = Screen.height;
		// Entered on every non-Windows platform, and on any platform when enabled is false; on the
		// Windows player with enabled true the block is skipped and only the mouse is tested, so
		// touches there are ignored.
		if(Application.platform != RuntimePlatform.WindowsPlayer || !enabled)
		{
			// With no finger down, or input disabled, the scene UI is refreshed through upSceneUI
			// and the frame ends; this is the only call to upSceneUI, so on the Windows player it
			// runs only while enabled is false.
			if(Input.touchCount==0 || !enabled)
				{	ui.GetComponent<UIManager_method> ().upSceneUI ();	        	return;}
	
			// Only the first touch is examined; any other fingers never reach a hit test.
			t = Input.touches[0];
		}

		//touch event check ---------------
		switch(sceneID)
		{
			// Two strips along the top edge, each 256 wide and 128 tall: x 0..256 goes to btnExit
			// and x 460..716 goes to btnMenu.
			case 0: //InLive
				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					// The mouse position is converted to layout units. x is scaled by 720 / screen
					// width, and y is flipped because Unity screen y grows upward while layout y
					// grows downward. On a 1080 by 1920 window, a click at (540, 1800) gives x =
					// 540 / 1080 * 720 = 360 and y = (1920 - 1800) / 1920 * 1280 = 80.
					if((Input.mousePosition.x / sw) * baseWidth >= 0)
						if((Input.mousePosition.x / sw) * baseWidth <= 256)
							if(((sh - Input.mousePosition.y) / sh) * baseHeight >= 0)
								if(((sh - Input.mousePosition.y) / sh) * baseHeight <= 128)
									if(Input.GetMouseButtonDown(0)) {  
				{ changeButtonID(0,false); btnExit(Input.mousePosition.x,Input.mousePosition.y); return; }}
				}
				else{
					// Same rectangle for a touch; only the Began phase counts, so a held or moving
					// finger does not fire again, just as GetMouseButtonDown fires only on the
					// frame the left button goes down.
					if((t.position.x / sw)  * baseWidth >= 0)
						if((t.position.x / sw) * baseWidth <= 256)
							if(((sh - t.position.y) / sh) * baseHeight >= 0)
								if(((sh - t.position.y) / sh) * baseHeight <= 128)
									if(t.phase == TouchPhase.Began) {  
				{ changeButtonID(0,false); btnExit(t.position.x,t.position.y); return; }}}

				// Reached only when the exit strip missed, since a hit returns from Update.
				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					if((Input.mousePosition.x / sw) * baseWidth >= 460)
						if((Input.mousePosition.x / sw) * baseWidth <= 460 + 256)
							if(((sh - Input.mousePosition.y) / sh) * baseHeight >= 0)
								if(((sh - Input.mousePosition.y) / sh) * baseHeight <= 128)
									if(Input.GetMouseButtonDown(0)) {  
				{ changeButtonID(1,false); btnMenu( Input.mousePosition.x,Input.mousePosition.y); return; }}
				}
				else{
					if((t.position.x / sw) * baseWidth >= 460)
						if((t.position.x / sw) * baseWidth <= 460 + 256)
							if(((sh - t.position.y) / sh) * baseHeight >= 0)
								if(((sh - t.position.y) / sh) * baseHeight <= 128)
									if(t.phase == TouchPhase.Began) {  
				{ changeButtonID(1,false); btnMenu( t.position.x,t.position.y); return; }}}

				// Reached when neither strip was hit; nothing is forwarded and buttonID keeps its
				// last value.
				break;
			// Seven regions tested in code order; the first match wins and returns.
			case 1: //menu
				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					if((Input.mousePosition.x / sw) * baseWidth >= 0)
						if((Input.mousePosition.x / sw) * baseWidth <= 128)
							if(((sh - Input.mousePosition.y) / sh) * baseHeight >= 0)
								if(((sh - Input.mousePosition.y) / sh) * baseHeight <= 128)
									if(Input.GetMouseButtonDown(0)) {  
				{ changeButtonID(0,false); btnBack(Input.mousePosition.x,Input.mousePosition.y); return; }}
				}
				else{
					if((t.position.x / sw)  * baseWidth >= 0)
						if((t.position.x / sw) * baseWidth <= 128)
							if(((sh - t.position.y) / sh) * baseHeight >= 0)
								if(((sh - t.position.y) / sh) * baseHeight <= 128)
									if(t.phase == TouchPhase.Began) {  
				{ changeButtonID(0,false); btnBack(t.position.x,t.position.y); return; }}}

				// A second top strip at x 576..704 also calls btnBack but records buttonID 1, so
				// both top corners go back while buttonID tells them apart.
				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					if((Input.mousePosition.x / sw) * baseWidth >= 576)
						if((Input.mousePosition.x / sw) * baseWidth <= 704)
							if(((sh - Input.mousePosition.y) / sh) * baseHeight >= 0)
								if(((sh - Input.mousePosition.y) / sh) * baseHeight <= 128)
									if(Input.GetMouseButtonDown(0)) {  
				{ changeButtonID(1,false); btnBack( Input.mousePosition.x,Input.mousePosition.y); return; }}
				}
				else{
					if((t.position.x / sw) * baseWidth >= 576)
						if((t.position.x / sw) * baseWidth <= 704)
							if(((sh - t.position.y) / sh) * baseHeight >= 0)
								if(((sh - t.position.y) / sh) * baseHeight <= 128)
									if(t.phase == TouchPhase.Began) {  
				{ changeButtonID(1,false); btnBack( t.position.x,t.position.y); return; }}}
				
				// A 250 by 250 square at x 220..470, y 860..1110; it lies lower in the layout than
				// the rows tested after it, and it overlaps none of them, so the order does not
				// matter here.
				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					if((Input.mousePosition.x / sw) * baseWidth >= 220)
						if((Input.mousePosition.x / sw) * baseWidth <= 220 + 250)
							if(((sh - Input.mousePosition.y) / sh) * baseHeight >= 860)
								if(((sh - Input.mousePosition.y) / sh) * baseHeight <= 860 + 250)
									if(Input.GetMouseButtonDown(0)) {  
				{ changeButtonID(2,false); btnScreenshot(); return; }}
				}
				else{
					if((t.position.x / sw) * baseWidth >= 220)
						if((t.position.x / sw) * baseWidth <= 220 + 250)
							if(((sh - t.position.y) / sh) * baseHeight >= 860)
								if(((sh - t.position.y) / sh) * baseHeight <= 860 + 250)
									if(t.phase == TouchPhase.Began) {  
				{ changeButtonID(2,false); btnScreenshot(); return; }}}

				// The effect row spans x 64..640 at y 200..300, while stage, light and lyrics each
				// span x 60..636, 100 tall, starting at y 360, 520 and 680; taps in the 60-unit
				// gaps between rows match nothing.
				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					if((Input.mousePosition.x / sw) * baseWidth >= 64)
						if((Input.mousePosition.x / sw) * baseWidth <= 640)
							if(((sh - Input.mousePosition.y) / sh) * baseHeight >= 200)
								if(((sh - Input.mousePosition.y) / sh) * baseHeight <= 200 + 100)
									if(Input.GetMouseButtonDown(0)) {  
				{ changeButtonID(3,false); btnEffect( Input.mousePosition.x,Input.mousePosition.y); return; }}
				}
				else{
					if((t.position.x / sw) * baseWidth >= 64)
						if((t.position.x / sw) * baseWidth <= 640)
							if(((sh - t.position.y) / sh) * baseHeight >= 200)
								if(((sh - t.position.y) / sh) * baseHeight <= 200 + 100)
									if(t.phase == TouchPhase.Began) {  
				{ changeButtonID(3,false); btnEffect( t.position.x,t.position.y); return; }}}

				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					if((Input.mousePosition.x / sw) * baseWidth >= 60)
						if((Input.mousePosition.x / sw) * baseWidth <= 60 + 576)
							if(((sh - Input.mousePosition.y) / sh) * baseHeight >= 360)
								if(((sh - Input.mousePosition.y) / sh) * baseHeight <= 360 + 100)
									if(Input.GetMouseButtonDown(0)) {  
				{ changeButtonID(4,false); btnStage( Input.mousePosition.x,Input.mousePosition.y); return; }}
				}
				else{
					if((t.position.x / sw) * baseWidth >= 60)
						if((t.position.x / sw) * baseWidth <= 60 + 576)
							if(((sh - t.position.y) / sh) * baseHeight >= 360)
								if(((sh - t.position.y) / sh) * baseHeight <= 360 + 100)
									if(t.phase == TouchPhase.Began) {  
				{ changeButtonID(4,false); btnStage( t.position.x,t.position.y); return; }}}

				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					if((Input.mousePosition.x / sw) * baseWidth >= 60)
						if((Input.mousePosition.x / sw) * baseWidth <= 60 + 576)
							if(((sh - Input.mousePosition.y) / sh) * baseHeight >= 520)
								if(((sh - Input.mousePosition.y) / sh) * baseHeight <= 520 + 100)
									if(Input.GetMouseButtonDown(0)) {  
				{ changeButtonID(5,false); btnLight( Input.mousePosition.x,Input.mousePosition.y); return; }}
				}
				else{
					if((t.position.x / sw) * baseWidth >= 60)
						if((t.position.x / sw) * baseWidth <= 60 + 576)
							if(((sh - t.position.y) / sh) * baseHeight >= 520)
								if(((sh - t.position.y) / sh) * baseHeight <= 520 + 100)
									if(t.phase == TouchPhase.Began) {  
				{ changeButtonID(5,false); btnLight( t.position.x,t.position.y); return; }}}

				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					if((Input.mousePosition.x / sw) * baseWidth >= 60)
						if((Input.mousePosition.x / sw) * baseWidth <= 60 + 576)
							if(((sh - Input.mousePosition.y) / sh) * baseHeight >= 680)
								if(((sh - Input.mousePosition.y) / sh) * baseHeight <= 680 + 100)
									if(Input.GetMouseButtonDown(0)) {  
				{ changeButtonID(6,false); btnLyrics( Input.mousePosition.x,Input.mousePosition.y); return; }}
				}
				else{
					if((t.position.x / sw) * baseWidth >= 60)
						if((t.position.x / sw) * baseWidth <= 60 + 576)
							if(((sh - t.position.y) / sh) * baseHeight >= 680)
								if(((sh - t.position.y) / sh) * baseHeight <= 680 + 100)
									if(t.phase == TouchPhase.Began) {  
				{ changeButtonID(6,false); btnLyrics( t.position.x,t.position.y); return; }}}

				break;
			// Only the top-left back square and one 250 by 250 square at x 224..474, y 928..1178
			// react in this scene.
			case 2: //settings
				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					if((Input.mousePosition.x / sw) * baseWidth >= 0)
						if((Input.mousePosition.x / sw) * baseWidth <= 128)
							if(((sh - Input.mousePosition.y) / sh) * baseHeight >= 0)
								if(((sh - Input.mousePosition.y) / sh) * baseHeight <= 128)
									if(Input.GetMouseButtonDown(0)) {  
				{ changeButtonID(0,false); btnBack(Input.mousePosition.x,Input.mousePosition.y); return; }}
				}
				else{
					if((t.position.x / sw)  * baseWidth >= 0)
						if((t.position.x / sw) * baseWidth <= 128)
							if(((sh - t.position.y) / sh) * baseHeight >= 0)
								if(((sh - t.position.y) / sh) * baseHeight <= 128)
									if(t.phase == TouchPhase.Began) {  
				{ changeButtonID(0,false); btnBack(t.position.x,t.position.y); return; }}}

				// btnTwitter is forwarded with no coordinates, unlike most handlers.
				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					if((Input.mousePosition.x / sw) * baseWidth >= 224)
						if((Input.mousePosition.x / sw) * baseWidth <= 224 + 250)
							if(((sh - Input.mousePosition.y) / sh) * baseHeight >= 928)
								if(((sh - Input.mousePosition.y) / sh) * baseHeight <= 928 + 250)
									if(Input.GetMouseButtonDown(0)) {  
				{ changeButtonID(1,false); btnTwitter(); return; }}
				}
				else{
					if((t.position.x / sw) * baseWidth >= 224)
						if((t.position.x / sw) * baseWidth <= 224 + 250)
							if(((sh - t.position.y) / sh) * baseHeight >= 928)
								if(((sh - t.position.y) / sh) * baseHeight <= 928 + 250)
									if(t.phase == TouchPhase.Began) {  
				{ changeButtonID(1,false); btnTwitter(); return; }}}

				break;
			// Six regions; the three cells of the bottom row share edges, so code order decides
			// ties.
			case 3:
				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					if((Input.mousePosition.x / sw) * baseWidth >= 0)
						if((Input.mousePosition.x / sw) * baseWidth <= 128)
							if(((sh - Input.mousePosition.y) / sh) * baseHeight >= 0)
								if(((sh - Input.mousePosition.y) / sh) * baseHeight <= 128)
									if(Input.GetMouseButtonDown(0)) {  
				{ changeButtonID(0,false); btnExit(Input.mousePosition.x,Input.mousePosition.y); return; }}
				}
				else{
					if((t.position.x / sw)  * baseWidth >= 0)
						if((t.position.x / sw) * baseWidth <= 128)
							if(((sh - t.position.y) / sh) * baseHeight >= 0)
								if(((sh - t.position.y) / sh) * baseHeight <= 128)
									if(t.phase == TouchPhase.Began) {  
				{ changeButtonID(0,false); btnExit(t.position.x,t.position.y); return; }}}

				// The bottom row passes 0 for x 0..240, 1 for x 240..480 and 2 for x 480..720 as
				// btnMainMenu's last argument. The middle cell is tested first, so a point exactly
				// at x 240 or 480 goes to it. Its y range runs to 1356, past the 1280 bottom, so
				// it reaches the screen's lower edge.
				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					if((Input.mousePosition.x / sw) * baseWidth >= 240)
						if((Input.mousePosition.x / sw) * baseWidth <= 480)
							if(((sh - Input.mousePosition.y) / sh) * baseHeight >= 1100)
								if(((sh - Input.mousePosition.y) / sh) * baseHeight <= 1100 + 256)
									if(Input.GetMouseButtonDown(0)) {  
				{ changeButtonID(1,false); btnMainMenu( Input.mousePosition.x,Input.mousePosition.y,1); return; }}
				}
				else{
					if((t.position.x / sw) * baseWidth >= 240)
						if((t.position.x / sw) * baseWidth <= 480)
							if(((sh - t.position.y) / sh) * baseHeight >= 1100)
								if(((sh - t.position.y) / sh) * baseHeight <= 1100 + 256)
									if(t.phase == TouchPhase.Began) {  
				{ changeButtonID(1,false); btnMainMenu( t.position.x,t.position.y,1); return; }}}

				// The right cell starts higher, at y 1040, so between y 1040 and 1100 only this
				// cell of the row reacts.
				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					if((Input.mousePosition.x / sw) * baseWidth >= 480)
						if((Input.mousePosition.x / sw) * baseWidth <= 720)
							if(((sh - Input.mousePosition.y) / sh) * baseHeight >= 1040)
								if(((sh - Input.mousePosition.y) / sh) * baseHeight <= 1040 + 256)
									if(Input.GetMouseButtonDown(0)) {  
				{ changeButtonID(2,false); btnMainMenu( Input.mousePosition.x,Input.mousePosition.y,2); return; }}
				}
				else{
					if((t.position.x / sw) * baseWidth >= 480)
						if((t.position.x / sw) * baseWidth <= 720)
							if(((sh - t.position.y) / sh) * baseHeight >= 1040)
								if(((sh - t.position.y) / sh) * baseHeight <= 1040 + 256)
									if(t.phase == TouchPhase.Began) {  
				{ changeButtonID(2,false); btnMainMenu( t.position.x,t.position.y,2); return; }}}

				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					if((Input.mousePosition.x / sw) * baseWidth >= 0)
						if((Input.mousePosition.x / sw) * baseWidth <= 240)
							if(((sh - Input.mousePosition.y) / sh) * baseHeight >= 1100)
								if(((sh - Input.mousePosition.y) / sh) * baseHeight <= 1100 + 256)
									if(Input.GetMouseButtonDown(0)) {  
				{ changeButtonID(3,false); btnMainMenu( Input.mousePosition.x,Input.mousePosition.y,0); return; }}
				}
				else{
					if((t.position.x / sw) * baseWidth >= 0)
						if((t.position.x / sw) * baseWidth <= 240)
							if(((sh - t.position.y) / sh) * baseHeight >= 1100)
								if(((sh - t.position.y) / sh) * baseHeight <= 1100 + 256)
									if(t.phase == TouchPhase.Began) {  
				{ changeButtonID(3,false); btnMainMenu( t.position.x,t.position.y,0); return; }}}

				// A full-width band at y 660..960 for btnLiveEnter.
				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					if((Input.mousePosition.x / sw) * baseWidth >= 0)
						if((Input.mousePosition.x / sw) * baseWidth <= 720)
							if(((sh - Input.mousePosition.y) / sh) * baseHeight >= 660)
								if(((sh - Input.mousePosition.y) / sh) * baseHeight <= 660 + 300)
									if(Input.GetMouseButtonDown(0)) {  
				{ changeButtonID(4,false); btnLiveEnter( Input.mousePosition.x,Input.mousePosition.y); return; }}
				}
				else{
					if((t.position.x / sw) * baseWidth >= 0)
						if((t.position.x / sw) * baseWidth <= 720)
							if(((sh - t.position.y) / sh) * baseHeight >= 660)
								if(((sh - t.position.y) / sh) * baseHeight <= 660 + 300)
									if(t.phase == TouchPhase.Began) {  
				{ changeButtonID(4,false); btnLiveEnter( t.position.x,t.position.y); return; }}}

				// btnPDF covers x 40..220, y 980..1080, which ends above the left bottom cell that
				// starts at y 1100.
				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					if((Input.mousePosition.x / sw) * baseWidth >= 40)
						if((Input.mousePosition.x / sw) * baseWidth <= 40 + 180)
							if(((sh - Input.mousePosition.y) / sh) * baseHeight >= 980)
								if(((sh - Input.mousePosition.y) / sh) * baseHeight <= 980 + 100)
									if(Input.GetMouseButtonDown(0)) {  
				{ changeButtonID(5,false); btnPDF( Input.mousePosition.x,Input.mousePosition.y); return; }}
				}
				else{
					if((t.position.x / sw) * baseWidth >= 40)
						if((t.position.x / sw) * baseWidth <= 40 + 180)
							if(((sh - t.position.y) / sh) * baseHeight >= 980)
								if(((sh - t.position.y) / sh) * baseHeight <= 980 + 100)
									if(t.phase == TouchPhase.Began) {  
				{ changeButtonID(5,false); btnPDF( t.position.x,t.position.y); return; }}}

				break;
			// Covers the whole 720 by 1280 layout, so any new tap or click on the screen calls
			// title_start.
			case 4: //LoadScene
				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					if((Input.mousePosition.x / sw) * baseWidth >= 0)
						if((Input.mousePosition.x / sw) * baseWidth <= 720)
							if(((sh - Input.mousePosition.y) / sh) * baseHeight >= 0)
								if(((sh - Input.mousePosition.y) / sh) * baseHeight <= 1280)
									if(Input.GetMouseButtonDown(0)) {  
				{ changeButtonID(0,false); title_start(Input.mousePosition.x,Input.mousePosition.y); return; }}
				}
				else{
					if((t.position.x / sw)  * baseWidth >= 0)
						if((t.position.x / sw) * baseWidth <= 720)
							if(((sh - t.position.y) / sh) * baseHeight >= 0)
								if(((sh - t.position.y) / sh) * baseHeight <= 1280)
									if(t.phase == TouchPhase.Began) {  
				{ changeButtonID(0,false); title_start(t.position.x,t.position.y); return; }}}

				break;
			// Cancel at x 360..640 and OK at x 80..360 share the row y 580..760 and the edge x
			// 360; Cancel is tested first, so a point exactly on that edge cancels.
			case 5: //alertMessage ↙
				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					if((Input.mousePosition.x / sw) * baseWidth >= 360)
						if((Input.mousePosition.x / sw) * baseWidth <= 640)
							if(((sh - Input.mousePosition.y) / sh) * baseHeight >= 580)
								if(((sh - Input.mousePosition.y) / sh) * baseHeight <= 760)
									if(Input.GetMouseButtonDown(0)) {  
				{ changeButtonID(0,false); btnCancel(Input.mousePosition.x,Input.mousePosition.y); return; }}
				}
				else{
					if((t.position.x / sw)  * baseWidth >= 360)
						if((t.position.x / sw) * baseWidth <= 640)
							if(((sh - t.position.y) / sh) * baseHeight >= 580)
								if(((sh - t.position.y) / sh) * baseHeight <= 760)
									if(t.phase == TouchPhase.Began) {  
				{ changeButtonID(0,false); btnCancel(t.position.x,t.position.y); return; }}}

				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					if((Input.mousePosition.x / sw) * baseWidth >= 80)
						if((Input.mousePosition.x / sw) * baseWidth <= 360)
							if(((sh - Input.mousePosition.y) / sh) * baseHeight >= 580)
								if(((sh - Input.mousePosition.y) / sh) * baseHeight <= 760)
									if(Input.GetMouseButtonDown(0)) {  
				{ changeButtonID(1,false); btnOK(Input.mousePosition.x,Input.mousePosition.y); return; }}
				}
				else{
					if((t.position.x / sw)  * baseWidth >= 80)
						if((t.position.x / sw) * baseWidth <= 360)
							if(((sh - t.position.y) / sh) * baseHeight >= 580)
								if(((sh - t.position.y) / sh) * baseHeight <= 760)
									if(t.phase == TouchPhase.Began) {  
				{ changeButtonID(1,false); btnOK(t.position.x,t.position.y); return; }}}

				break;
			// One centred OK button at x 220..500, in the same row as the alert buttons.
			case 6: //liveCancel
				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					if((Input.mousePosition.x / sw) * baseWidth >= 220 )
						if((Input.mousePosition.x / sw) * baseWidth <= 500)
							if(((sh - Input.mousePosition.y) / sh) * baseHeight >= 580)
								if(((sh - Input.mousePosition.y) / sh) * baseHeight <= 760)
									if(Input.GetMouseButtonDown(0)) {  
				{ changeButtonID(0,false); btnOK(Input.mousePosition.x,Input.mousePosition.y); return; }}
				}
				else{
					if((t.position.x / sw)  * baseWidth >= 220 )
						if((t.position.x / sw) * baseWidth <= 500)
							if(((sh - t.position.y) / sh) * baseHeight >= 580)
								if(((sh - t.position.y) / sh) * baseHeight <= 760)
									if(t.phase == TouchPhase.Began) {  
				{ changeButtonID(0,false); btnOK(t.position.x,t.position.y); return; }}}

				break;
			// Three full-width bands: y 1080..1280 calls btnLiveExit with 2, y 940..1080 calls
			// btnLiveReplay, and y 700..940 calls btnLiveExit with 1.
			case 7: //InLive
				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					if((Input.mousePosition.x / sw) * baseWidth >= 0)
						if((Input.mousePosition.x / sw) * baseWidth <= 720)
							if(((sh - Input.mousePosition.y) / sh) * baseHeight >= 1080)
								if(((sh - Input.mousePosition.y) / sh) * baseHeight <= 1280)
									if(Input.GetMouseButtonDown(0)) {  
				{ changeButtonID(0,false); btnLiveExit(Input.mousePosition.x,Input.mousePosition.y,2); return; }}
				}
				else{
					if((t.position.x / sw)  * baseWidth >= 0)
						if((t.position.x / sw) * baseWidth <= 720)
							if(((sh - t.position.y) / sh) * baseHeight >= 1080)
								if(((sh - t.position.y) / sh) * baseHeight <= 1280)
									if(t.phase == TouchPhase.Began) {  
				{ changeButtonID(0,false); btnLiveExit(t.position.x,t.position.y,2); return; }}}

				// Tested before replay, so y exactly 940 exits with 1 rather than replaying; in
				// the same way, y exactly 1080 was already taken by the band above and exits with
				// 2.
				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					if((Input.mousePosition.x / sw) * baseWidth >= 0)
						if((Input.mousePosition.x / sw) * baseWidth <= 720)
							if(((sh - Input.mousePosition.y) / sh) * baseHeight >= 700)
								if(((sh - Input.mousePosition.y) / sh) * baseHeight <= 940)
									if(Input.GetMouseButtonDown(0)) {  
				{ changeButtonID(1,false); btnLiveExit(Input.mousePosition.x,Input.mousePosition.y,1); return; }}
				}
				else{
					if((t.position.x / sw)  * baseWidth >= 0)
						if((t.position.x / sw) * baseWidth <= 720)
							if(((sh - t.position.y) / sh) * baseHeight >= 700)
								if(((sh - t.position.y) / sh) * baseHeight <= 940)
									if(t.phase == TouchPhase.Began) {  
				{ changeButtonID(1,false); btnLiveExit(t.position.x,t.position.y,1); return; }}}

				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					if((Input.mousePosition.x / sw) * baseWidth >= 0)
						if((Input.mousePosition.x / sw) * baseWidth <= 720)
							if(((sh - Input.mousePosition.y) / sh) * baseHeight >= 940)
								if(((sh - Input.mousePosition.y) / sh) * baseHeight <= 1080)
									if(Input.GetMouseButtonDown(0)) {  
				{ changeButtonID(2,false); btnLiveReplay(Input.mousePosition.x,Input.mousePosition.y); return; }}
				}
				else{
					if((t.position.x / sw)  * baseWidth >= 0)
						if((t.position.x / sw) * baseWidth <= 720)
							if(((sh - t.position.y) / sh) * baseHeight >= 940)
								if(((sh - t.position.y) / sh) * baseHeight <= 1080)
									if(t.phase == TouchPhase.Began) {  
				{ changeButtonID(2,false); btnLiveReplay(t.position.x,t.position.y); return; }}}

				// Taps above y 700 in this scene match nothing.
				break;
		}
	//touch event check ---------------
	}

#region button function
	/**
* change button Id
 */
	void changeButtonID(int value,bool isVibrate)
	{ 
		// Every caller in this class passes false for isVibrate, so from here the guarded block is
		// never entered and the lasting effect is the assignment below.
		if(isVibrate && vibrateSetting)
		{
		}
		// Stores the caller's region index, whatever the vibration flags are.
		buttonID = value;
	}
	
	/// <summary>
	/// Each wrapper fetches UIManager_method from ui at call time and passes x and y as raw screen
	/// pixels with a bottom-left origin, not the layout units used in the hit tests.
	/// </summary>
	void btnMenu(float x,float y){	ui.GetComponent<UIManager_method> ().btnMenu (x,y);}

	/// <summary>
	/// The screenshot handler is forwarded with no position.
	/// </summary>
	void btnScreenshot(){	ui.GetComponent<UIManager_method> ().btnScreenshot ();}
	
	void btnEffect(float x,float y){	ui.GetComponent<UIManager_method> ().btnEffect (x,y);}
	
	void btnStage(float x,float y){	ui.GetComponent<UIManager_method> ().btnStage (x,y);}
	
	void btnLight(float x,float y){	ui.GetComponent<UIManager_method> ().btnLight (x,y);}
	
	void btnLyrics(float x,float y){	ui.GetComponent<UIManager_method> ().btnLyrics (x,y);}
	
	void btnBack(float x,float y){	ui.GetComponent<UIManager_method> ().btnBack (x,y);}
	
	void btnTwitter(){	ui.GetComponent<UIManager_method> ().btnTwitter ();}
	
	void btnExit(float x,float y){	ui.GetComponent<UIManager_method> ().btnExit (x,y);}
	
	/// <summary>
	/// The int parameter t hides the Touch field t inside this method, so here t is the selector 0,
	/// 1 or 2 chosen by the scene 3 bottom row.
	/// </summary>
	void btnMainMenu(float x,float y,int t){	ui.GetComponent<UIManager_method> ().btnMainMenu (x,y,t);}
	
	void btnLiveEnter(float x,float y){	ui.GetComponent<UIManager_method> ().btnLiveEnter (x,y);}
	
	void btnPDF(float x,float y){	ui.GetComponent<UIManager_method> ().btnPDF (x,y);}
	
	/// <summary>
	/// Reached from scene 4's full-screen region, so every tap on that scene arrives here.
	/// </summary>
	void title_start(float x,float y){	ui.GetComponent<UIManager_method> ().title_start (x,y);}

	void btnCancel(float x,float y){	ui.GetComponent<UIManager_method> ().btnCancel (x,y);}

	void btnOK(float x,float y){	ui.GetComponent<UIManager_method> ().btnOK (x,y);}
	
	/// <summary>
	/// Its int t receives 1 or 2 from the scene 7 bands and, as in btnMainMenu, hides the Touch
	/// field.
	/// </summary>
	void btnLiveExit(float x,float y,int t){	ui.GetComponent<UIManager_method> ().btnLiveExit (x,y,t);}

	void btnLiveReplay(float x,float y){	ui.GetComponent<UIManager_method> ().btnLiveReplay (x,y);}
	#endregion
}
