using UnityEngine;

public class UIManager_method : MonoBehaviour {

	private const string urlUpdate = "http://www.campaign.example/app/update.dat";
	private const string urlPDF = "http://www.campaign.example/app/about/guide.pdf";
	private const string urlAbout = "http://www.campaign.example/app/about/index.html";
	private const string urlProduct = "http://www.campaign.example/app/products/index.html";
	private const string urlNTP1 = "http://ntp-a1.nict.go.jp/cgi-bin/time";
	private const string urlNTP2 = "http://ntp-b1.nict.go.jp/cgi-bin/time";
	private bool isTimeDebug;

	public SpriteScript spr;
	private liveManager _manager;

	public GameObject IAB;
	public GameObject wwwGET;
	public GameObject webView;
	private GameObject webInstance;

	public GameObject bubble;
	public GameObject load;

	public GameObject titilePlane;
	public GameObject fxNoise;

	private bool wasCache;
	private string datetimeCache;
	private System.DateTime cacheTime;

	private int currentMenu;
	private int schedule_countdown;
	private int schedule_live = 803;
	private int schedule_magical = 831;
	private int liveStartHour = 20;
	private int[] pageRevision = new int[4];

	private bool isLiveMenu;

	public int sceneID;
	private int previousScene;

	private enum enumDialogID{
		fromLive = 0,
		fromMenu = 4,
		fromUpdateCheck = 100,
		fromDatetimeCheck = 101
	}
	private enumDialogID dialogID;
	
	private bool takeScreenshot;

	private enum enumCampaignState{
		before = 0,
		countdown = 1,
		live = 2,
		magical = 3,
		after = 4
	}
	private enumCampaignState currentState;

	// Use this for initialization
	void Start () {

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		for(int i = 0; i < 4; i++){
			PlayerPrefs.SetInt("revision"+i, -1);
		}

		//change first scene
		if(GameObject.FindWithTag("manager") != null){
			_manager = GameObject.FindWithTag("manager").GetComponent<liveManager>();
			changeScene(0);
		}else if(PlayerPrefs.GetInt("fromLive") == 0){
			changeScene(4);
		}else{
			PlayerPrefs.SetInt("fromLive", 0);
			GetComponent<soundScript>().setBGM(0);

			currentMenu = PlayerPrefs.GetInt("returnMenu");
			dialogID = enumDialogID.fromUpdateCheck;
			GameObject www = (GameObject)Instantiate(wwwGET);
			www.GetComponent<wwwScript>().returnObj = gameObject;
			www.GetComponent<wwwScript>().urlGET(urlUpdate);

			changeScene(3);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		//take and save screenshot
		if(takeScreenshot){
			takeScreenshot = false;

			spr.clearUI();
			spr.addUI("copyright","copyright_screenshot",360,1220,0,0,0,true,false,0);
			gameObject.GetComponent<screenshotScript>().TakeScreenShot(true, GameObject.FindWithTag("ssPreview"));
			spr.deleteUI_delay("copyright", 0.2f);

			changeScene(2);
		}
	}


	/*
	 * make change UI and scene
	 */
	public void changeScene(int val){
		hideSceneUI();
		previousScene = sceneID;
		sceneID = val;
		gameObject.GetComponent<UIManager>().sceneID = val;
		
		switch(sceneID){
		case 0:
			//AR
			spr.addUI("btnExit", "btnEnd", 96, 96, 0, 0, 0, true, true, 0);
			if(PlayerPrefs.GetInt("wasLive") == 1){
				spr.addUI("btnPhotomode", "btnPhotomode", 600, 96, 0, 0, 0, true, true, 0);
			}
			break;
			
		case 1:
			//CONFIG
			spr.addUI("btnExit", "btnEnd", 96, 96, 0, 0, 0, true, false, 0);
			spr.addUI("btnPlay", "btnPlay", 600, 96, 0, 0, 0, true, true, 0);
			
			spr.addUI("bgShadow", "bgShadow", -720, 380, 50, 0, 1280, false, false, 0);
			spr.scaleUI("bgShadow", 3, 1);
			
			spr.addUI("txtA", "txtEFFECT_COLOR", 360, 270, 0, 0, 0, true, true, 0.2f);
			spr.addUI("txtB", "txtSTAGE_COLOR", 360, 430, 0, 0, 0, true, true, 0.3f);
			spr.addUI("txtC", "txtCHEMICAL_LIGHT_COLOR", 360, 590, 0, 0, 0, true, true, 0.4f);
			if(_manager.isLyrics){
				spr.addUI("txtD", "txtLYRICS_ON", 360, 750, 0, 0, 0, true, true, 0.5f);
			}else{
				spr.addUI("txtD", "txtLYRICS_OFF", 360, 750, 0, 0, 0, true, true, 0.5f);
			}			
			
			spr.addUI("iconA", "iconEffect"+_manager.paletteID_A,130,250, 0,0,0, true,true,0.4f);
			spr.addUI("iconB", "iconStage"+_manager.paletteID_Stage,130,410, 0,0,0, true,true,0.5f);
			spr.addUI("iconC", "iconLight"+_manager.paletteID_Cylume,130,570, 0,0,0, true,true,0.6f);
			if(_manager.isLyrics){
				spr.addUI("iconD", "iconLyricON",130,730, 0,0,0, true,true,0.7f);
			}else{
				spr.addUI("iconD", "iconLyricOFF",130,730, 0,0,0, true,true,0.7f);
			}
			
			spr.addUI("numA", "num"+_manager.paletteID_A,95,280, 0,0,0, true,true,0.4f);
			spr.addUI("numB", "num"+_manager.paletteID_Stage,95,440, 0,0,0, true,true,0.5f);
			spr.addUI("numC", "num"+_manager.paletteID_Cylume,95,600, 0,0,0, true,true,0.6f);
			
			spr.addUI("btnSS", "iconScreenshot",360,998, 0,0,0, true,true,1);
			spr.addUI("txtSS", "txtTAKE_SCREENSHOT",360,1150, 0,0,0, true,true,1);
			
			break;
			
		case 2:
			//SCREENSHOT
			spr.addUI("btnExit", "btnEnd", 96, 96, 0, 0, 0, true, true, 0.1f);
			
			spr.addUI("bgShadow", "bgShadow", -720, 380, 50, 0, 1280, false, false, 0);
			spr.scaleUI("bgShadow", 3, 1);
			
			spr.addUI("lineD", "line",360,924, 0,0,0, true,true,0.1f);
			spr.addUI("btnSS", "btnTwitter",360,1098, 0,0,0, true,true,0.3f);
			
			GameObject.FindWithTag("ssPreview").GetComponent<previewScript>().show();
			break;
			
		case 3:
			//LIVE&INFO
			spr.addUI("btnExit", "btnEnd", 64, 64, 0, 0, 0, true, true, 0.1f);
			spr.addUI("lblLogo", "brivivan_logo_chief",360,80, 0,0,0, true,false,0);
			
			spr.addUI("menuA", "iconA",180,1184.5f, 1,0,0, true,true,0.1f);
			spr.addUI("menuD", "iconD",360,1184.5f, 1,0,0, true,true,0.3f);
			spr.addUI("menuC", "iconC",540,1184.5f, 1,0,0, true,true,0.5f);
			spr.addUI("target", "iconActive"+Random.Range(0,4),180*currentMenu+180,1184.5f, 5,0,0, true,true,0.8f);
			
			if(webInstance == null)
				webInstance = (GameObject)Instantiate(webView);
			webInstance.GetComponent<webViewController>().PosIn720p = new Vector2(0, 128);
			webInstance.GetComponent<webViewController>().SizeIn720p = new Vector2(720, 896);
			webInstance.GetComponent<webViewController>().URL = urlAbout;
			webInstance.GetComponent<webViewController>().show();
		
			btnMainMenu(0,0,currentMenu);
			break;
			
		case 4:
			//TITLE
			GetComponent<soundScript>().setBGM(0);
			Instantiate(titilePlane);
			break;
			
		case 5:
			//DIALOG
			spr.addUI("bg", "lblDialog",360,640,-1,0,0,true,true,0);
			
			if(dialogID == enumDialogID.fromLive){
				spr.addUI("txt", "txtMenuBack", 360, 540, -2, 0, 0, true,true,0.2f);
			}else if(dialogID == enumDialogID.fromMenu){
				spr.addUI("txt", "txtTitleBakc", 360, 540, -2, 0, 0, true,true,0.2f);
			}
			
			spr.addUI("btnOK", "btnOK", 210, 690, -2, 0, 0, true,true,0.5f);
			spr.addUI("btnCancel", "btnCancel", 510, 690, -2, 0, 0, true,true,0.5f);
			break;
			
		case 6:
			//ERROR-DIALLOG
			spr.addUI("bg", "lblDialog",360,640,-1,0,0,true,true,0);
			spr.addUI("txt", "txtError", 360, 540, -2, 0, 0, true,true,0.2f);			
			spr.addUI("btnOK", "btnOK", 360, 690, -2, 0, 0, true,true,0.5f);
			break;
			
		case 7:
			//LIVE_MENU
			spr.addUI("window", "menu_window", 360, 595, 3,0,0, true,false,0);
			spr.addUI("btnExit", "productLink", 360,876, 0, 0, 0, true, false, 0.5f);
			spr.addUI("btnReplay", "btnReplay", 360,1040, 0, 0, 0, true, true, 0.5f);
			spr.addUI("btnBack", "btn_backToMenu", 360,1150, 0, 0, 0, true, true, 0.5f);
			break;
		}
	}

	/*
	 * make hide UI and scene
	 */
	void hideSceneUI(){
		switch(sceneID){
		case 0:
			//AR
			spr.deleteUI("btnExit");
			spr.deleteUI("btnPhotomode");
			break;
		case 1:
			//CONFIG
			spr.deleteUI("btnExit");
			spr.deleteUI("btnPlay");
			
			spr.slideOutUI("bgShadow",0,1280,false);
			
			spr.popOutUI("txtA", 0);
			spr.popOutUI("lineA", 0);
			spr.popOutUI("iconA", 0);
			
			spr.popOutUI("txtB", 0.1f);
			spr.popOutUI("lineB", 0.1f);
			spr.popOutUI("iconB", 0.1f);
			
			spr.popOutUI("txtC", 0.2f);
			spr.popOutUI("lineC", 0.2f);
			spr.popOutUI("iconC", 0.2f);
			
			spr.popOutUI("txtD", 0.3f);
			spr.popOutUI("lineD", 0.3f);
			spr.popOutUI("iconD", 0.3f);
			
			spr.popOutUI("btnSS", 0.5f);
			spr.popOutUI("txtSS", 0.5f);
			
			spr.popOutUI("numA", 0);
			spr.popOutUI("numB", 0.1f);
			spr.popOutUI("numC", 0.2f);
			
			break;
		case 2:
			//SCREENSHOT
			
			GameObject.FindWithTag("ssPreview").GetComponent<previewScript>().hide();
			
			spr.deleteUI("btnExit");
			
			spr.slideOutUI("bgShadow",0,1280,false);
			
			spr.popOutUI("lineD", 0.1f);
			spr.popOutUI("btnSS", 0.2f);
			spr.popOutUI("txtSS", 0.2f);
			
			break;
		case 3:
			//LIVE&INFO
			spr.popOutUI("btnExit", 0);
			
			spr.slideOutUI("lblLogo",0,-100,false);
			
			spr.popOutUI("menuA", 0);
			spr.popOutUI("menuB", 0.1f);
			spr.popOutUI("menuC", 0.2f);
			spr.popOutUI("menuD", 0.3f);
			
			spr.popOutUI("new0", 0);
			spr.popOutUI("new1", 0);
			spr.popOutUI("new2", 0);
			spr.popOutUI("new3", 0);
			
			spr.popOutUI("target", 0);
			hideLiveMenu();
			webInstance.GetComponent<webViewController>().hide();
			break;
			
		case 4:
			//TITLE
			Destroy(GameObject.Find("titlePlane(Clone)"));
			break;
			
		case 5:
			//DIALOG
			spr.popOutUI("txt", 0);
			spr.popOutUI("bg", 0);
			break;
			
		case 6:
			//ERROR-DIALOG
			spr.popOutUI("txt", 0);
			spr.popOutUI("bg", 0);
			break;
			
		}
	}

	/*
	 * button-event
	 */

	//exit btn
	public void btnExit(float x,float y){
		Instantiate(bubble, spr.getPositionByTap(x,y,15), Quaternion.identity);
		if(sceneID == 0){
			_manager.GetComponent<soundScript>().playSound(0);
			_manager.pause(true);
			dialogID = enumDialogID.fromLive;
		}else{
			gameObject.GetComponent<soundScript>().playSound(0);
			dialogID = enumDialogID.fromMenu;
		}
		
		changeScene(5);
	}
	
	//menu btn
	public void btnMenu(float x,float y){
		if(PlayerPrefs.GetInt("wasLive") == 0){
			return;
		}
		
		if(!_manager.isRecognized){
			return;
		}
		Instantiate(bubble, spr.getPositionByTap(x,y,15), Quaternion.identity);
		_manager.GetComponent<soundScript>().playSound(0);
		_manager.pause(true);
		changeScene(1);
	}
	
	//back btn
	public void btnBack(float x,float y){
		_manager.GetComponent<soundScript>().playSound(0);
		Instantiate(bubble, spr.getPositionByTap(x,y,15), Quaternion.identity);
		if(sceneID == 1){
			_manager.play(true);
			changeScene(0);
		}else if(sceneID == 2){
			gameObject.GetComponent<screenshotScript>().deleteTmpScreenshot();
			changeScene(1);
		}
	}
	
	
	//screenshot btn
	public void btnScreenshot(){

		_manager.GetComponent<soundScript>().playSound(6);
		takeScreenshot = true;
		spr.clearUI();
	}
	
	//config changing
	public void btnEffect(float x, float y){
		Instantiate(bubble, spr.getPositionByTap(x,y,15), Quaternion.identity);
		_manager.GetComponent<soundScript>().playSound(0);
		spr.deleteUI("iconA");
		spr.deleteUI("numA");
		_manager.changeEffectColor();
		spr.addUI("iconA", "iconEffect"+_manager.paletteID_A,130,250, 0,0,0, true,true,0);
		spr.addUI("numA", "num"+_manager.paletteID_A,95,280, 0, 0, 0, true,true,0);
	}
	public void btnStage(float x, float y){
		Instantiate(bubble, spr.getPositionByTap(x,y,15), Quaternion.identity);
		_manager.GetComponent<soundScript>().playSound(0);
		spr.deleteUI("iconB");
		spr.deleteUI("numB");
		_manager.changeStageColor();
		spr.addUI("iconB", "iconStage"+_manager.paletteID_Stage,130,410, 0,0,0, true,true,0);
		spr.addUI("numB", "num"+_manager.paletteID_Stage,95,440, 0,0,0, true,true,0);
	}
	public void btnLight(float x, float y){
		Instantiate(bubble, spr.getPositionByTap(x,y,15), Quaternion.identity);
		_manager.GetComponent<soundScript>().playSound(0);
		spr.deleteUI("iconC");
		spr.deleteUI("numC");
		_manager.changeLightColor();
		spr.addUI("iconC", "iconLight"+_manager.paletteID_Cylume,130,570, 0,0,0, true,true,0);
		spr.addUI("numC", "num"+_manager.paletteID_Cylume,95,600, 0,0,0, true,true,0);
	}
	public void btnLyrics(float x, float y){
		Instantiate(bubble, spr.getPositionByTap(x,y,15), Quaternion.identity);
		_manager.GetComponent<soundScript>().playSound(0);
		spr.deleteUI("txtD");
		spr.deleteUI("iconD");
		if(_manager.isLyrics){
			_manager.isLyrics = false;
			spr.addUI("txtD", "txtLYRICS_OFF", 360,750,0,0,0, true,true,0);
			spr.addUI("iconD", "iconLyricOFF",130,730, 0,0,0, true,true,0);
			_manager.representLyrics();
		}else{
			_manager.isLyrics = true;
			spr.addUI("txtD", "txtLYRICS_ON", 360,750,0, 0, 0, true,true,0);
			spr.addUI("iconD", "iconLyricON",130,730, 0, 0, 0, true,true,0);
			_manager.representLyrics();
		}
	}


	//twitter post
	public void btnTwitter(){
		#if UNITY_ANDROID

		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaObject intentObj = new AndroidJavaObject ("net.quadato.intent.tweetIntent");
			string [] args = new string[2];
			args[0] = "#digieye";
			args[1] = gameObject.GetComponent<screenshotScript>().getLatestDataPath();
			intentObj.CallStatic("tweet", args);
			intentObj.Dispose();
		}

		#endif
	}


	//menu-button
	public void btnMainMenu(float x, float y, int id){
		isLiveMenu = false;
		hideLiveMenu();
		
		Instantiate(bubble, spr.getPositionByTap(x,y,15), Quaternion.identity);
		spr.popOutUI("new"+id,0);
		PlayerPrefs.SetInt("revision"+id,pageRevision[id]);
		
		if(currentMenu != id){
			gameObject.GetComponent<soundScript>().playSound(0);
			Instantiate(fxNoise, new Vector3(-4.4f+4.3f*currentMenu,-108.2f,5), Quaternion.identity);
			spr.popOutUI("target", 0);
			spr.addUI("target","iconActive"+Random.Range(0,3),180*id+180, 1184.5f, 5,0,0, true,true,0.1f);
			
			currentMenu = id;
			Instantiate(fxNoise, new Vector3((currentMenu-1)*2.8f,-108.2f,5), Quaternion.identity);
		}
		
		switch(id){
		case 0:
			webInstance.GetComponent<webViewController>().changeURL(urlAbout);
			webInstance.GetComponent<webViewController>().show();
			break;
		case 1:
			webInstance.GetComponent<webViewController>().changeURL(urlProduct);
			webInstance.GetComponent<webViewController>().show();
			break;
		case 2:
			webInstance.GetComponent<webViewController>().hide();			
			composeLiveMenu(0,false);
			break;
		case 3:
			webInstance.GetComponent<webViewController>().changeURL(urlProduct);
			webInstance.GetComponent<webViewController>().show();
			break;
		}
	}

	public void composeLiveMenu(int stat,  bool forceCheck){
		hideLiveMenu();
		
		spr.addUI("window", "menu_window",360,595, 3,0,0, true,false,0);
		
		if(stat == 0){
			isLiveMenu = true;
			checkDateTime(forceCheck);
			
		}else if(stat == 1){
			if(GameObject.FindWithTag("loading") != null){
				Destroy(GameObject.FindWithTag("loading"));
			}
			
			spr.addUI("txt", "txtClosed", 360,500, 0, 0, 0, true,true,0.3f);
			spr.addUI("btn", "productLink", 360,900, 0, 0, 0, true,true,0.5f);
			spr.addUI("pdf", "txtPDF", 360,1050, 0, 0, 0, true, false, 0.5f);
			gameObject.GetComponent<countdownScript>().show();
			
		}else if(stat == 2){
			if(GameObject.FindWithTag("loading") != null){
				Destroy(GameObject.FindWithTag("loading"));
			}
			spr.addUI("pdf", "txtPDF", 360,1050, 0, 0, 0, true, false, 0.5f);
			spr.addUI("btn", "btnEnter", 360,900, 0, 0, 0, true,true,0.5f);
			
			if(PlayerPrefs.GetInt("wasLive") == 1 || currentState == enumCampaignState.magical || currentState == enumCampaignState.after){
				gameObject.GetComponent<attentionScript>().isLiveAfter = true;
			}else{
				gameObject.GetComponent<attentionScript>().isLiveAfter = false;
			}
			gameObject.GetComponent<attentionScript>().show();
			
		}
		

	}

	private void hideLiveMenu(){
		gameObject.GetComponent<attentionScript>().hide();
		gameObject.GetComponent<countdownScript>().hide();
		spr.deleteUI("title");
		spr.deleteUI("txt");
		spr.deleteUI("btn");
		spr.deleteUI("window");
		spr.deleteUI("pdf");
	}

	public void btnLiveEnter(float x,float y){
		if(currentMenu != 2){
			return;
		}
		
		if(currentState == enumCampaignState.before || currentState == enumCampaignState.countdown){
			btnMainMenu(x,y,1);
			return;
		}
		
		Instantiate(bubble, spr.getPositionByTap(x,y,15), Quaternion.identity);
		GetComponent<soundScript>().playSound(0);
		spr.popOutUI("btn", 0);
		gameObject.GetComponent<sceneManager>().changeScene(sceneManager.enumScene.live);
		
		Debug.Log("ENTER!");
		
	}

	//dialog ok btn
	public void btnOK(float x, float y){
		spr.popOutUI("btnCancel", 0);
		spr.popOutUI("btnOK", 0.3f);
		Instantiate(bubble, spr.getPositionByTap(x,y,15), Quaternion.identity);
		if(dialogID == enumDialogID.fromLive){
			_manager.GetComponent<soundScript>().playSound(0);
			PlayerPrefs.SetInt("fromLive", 1);
			GetComponent<sceneManager>().changeScene(sceneManager.enumScene.entry);
		}else if(dialogID == enumDialogID.fromMenu){
			GetComponent<soundScript>().playSound(0);
			changeScene(4);
		}else if(dialogID == enumDialogID.fromUpdateCheck){
			GetComponent<soundScript>().playSound(0);
			changeScene(4);
		}else if(dialogID == enumDialogID.fromDatetimeCheck){
			GetComponent<soundScript>().playSound(0);
			changeScene(4);
		}
	}

	public void btnCancel(float x, float y){
		Instantiate(bubble, spr.getPositionByTap(x,y,15), Quaternion.identity);
		spr.popOutUI("btnOK", 0);
		spr.popOutUI("btnCancel", 0.3f);
		if(dialogID == enumDialogID.fromLive){
			_manager.GetComponent<soundScript>().playSound(0);
			_manager.play(true);
			changeScene(0);
		}else if(dialogID == enumDialogID.fromMenu){
			GetComponent<soundScript>().playSound(0);
			changeScene(3);
		}
	}

	public void btnPDF(float x,float y){
		if(currentMenu != 2){
			return;
		}
		
		Application.OpenURL(urlPDF);
	}
	
	public void btnLiveReplay(float x,float y){
		Instantiate(bubble, spr.getPositionByTap(x,y,15), Quaternion.identity);
		_manager.GetComponent<soundScript>().playSound(0);
		gameObject.GetComponent<sceneManager>().changeScene(sceneManager.enumScene.live);
	}
	
	public void btnLiveExit(float x,float y, int id){
		Instantiate(bubble, spr.getPositionByTap(x,y,15), Quaternion.identity);
		_manager.GetComponent<soundScript>().playSound(0);
		PlayerPrefs.SetInt("fromLive",1);
		PlayerPrefs.SetInt("returnMenu",id);
		gameObject.GetComponent<sceneManager>().changeScene(sceneManager.enumScene.entry);
	}

	//title-start btn
	public void title_start(float x,float y){
		Instantiate(bubble, spr.getPositionByTap(x,y,15), Quaternion.identity);
		GetComponent<soundScript>().playSound(0);
		
		if(isTimeDebug){
			changeScene(3);
		}else{
			dialogID = enumDialogID.fromUpdateCheck;
			checkDateTime(false);
			
			GameObject www = (GameObject)Instantiate(wwwGET);
			www.GetComponent<wwwScript>().returnObj = gameObject;
			www.GetComponent<wwwScript>().urlGET(urlUpdate);
		}
	}
	
	public void upSceneUI(){
		
	}

	private void checkDateTime(bool isSkipCache){
		Instantiate(load);
		
		Debug.Log(cacheTime.ToString());
		Debug.Log((cacheTime-System.DateTime.Now).TotalSeconds.ToString());
		
		if(!isSkipCache && (System.DateTime.Now-cacheTime).TotalSeconds <= 17 && wasCache){
			Debug.Log("return by cache");
			
			dlComp(datetimeCache);
		}else{
			dialogID = enumDialogID.fromDatetimeCheck;
			
			GameObject www = (GameObject)Instantiate(wwwGET);
			www.GetComponent<wwwScript>().returnObj = gameObject;
			if(Random.Range(0, 3) == 0){
				www.GetComponent<wwwScript>().urlGET(urlNTP1);
			}else{
				www.GetComponent<wwwScript>().urlGET(urlNTP2);
			}
			
		}	
	}

	public void dlComp(string ret){
		
		if(GameObject.FindWithTag("loading") != null){
			Destroy(GameObject.FindWithTag("loading"));
		}
		
		Debug.Log("return -> "+ret);
		
		//NTP not ret failed
		if(!isTimeDebug && ret == "error"){
			changeScene(6);
		}else if(ret.Length >= 4 && ret.Substring(0, 4) == "\uFEFFupd"){
			string [] texts = ret.Split(new char[]{','},System.StringSplitOptions.RemoveEmptyEntries);//String1 to array
			int[] values = new int[8];
			if(!parseInts(texts, 1, values)
			   || values[5]/100 < 1 || values[5]/100 > 12
			   || values[5]%100 < 1 || values[5]%100 > System.DateTime.DaysInMonth(2014, values[5]/100)
			   || values[7] < 0 || values[7] > 23){
				changeScene(6);
				return;
			}
			pageRevision[0] = values[0];
			pageRevision[1] = values[1];
			pageRevision[2] = values[2];
			pageRevision[3] = values[3];
			schedule_countdown = values[4];
			schedule_live = values[5];
			schedule_magical = values[6];
			liveStartHour = values[7];
			
			if(gameObject.GetComponent<countdownScript>()!=null){
				gameObject.GetComponent<countdownScript>().target = new System.DateTime(2014, schedule_live/100, schedule_live%100, liveStartHour, 0, 0);
				Debug.Log(gameObject.GetComponent<countdownScript>().target.ToString());
			}
			
			changeScene(3);
		}else{
		
			wasCache = true;
			datetimeCache = ret;
			cacheTime = System.DateTime.Now;
			
			// dev
			if(isTimeDebug){
				currentState = enumCampaignState.live;
				if(isLiveMenu){
					composeLiveMenu(2,false);
				}
			}else{
				ret = ret.Replace(" ", ",");//delimited replacement
				string [] text = ret.Split(new char[]{','},System.StringSplitOptions.RemoveEmptyEntries);//String1 to array
				
				string [] text2 = text.Length > 3 ? text[3].Split(new char[]{':'},System.StringSplitOptions.RemoveEmptyEntries) : new string[0];
				
				int year, day, hour, minute, second;
				int month = text.Length > 4 ? getMonthInt(text[1]) : 0;
				if(month == 0 || text2.Length < 3
				   || !int.TryParse(text[4], out year) || !int.TryParse(text[2], out day)
				   || !int.TryParse(text2[0], out hour) || !int.TryParse(text2[1], out minute) || !int.TryParse(text2[2], out second)
				   || year < 1 || year > 9999 || day < 1 || day > System.DateTime.DaysInMonth(year, month)
				   || hour < 0 || hour > 23 || minute < 0 || minute > 59 || second < 0 || second > 59){
					wasCache = false;
					changeScene(6);
					return;
				}
				
				
				if(gameObject.GetComponent<countdownScript>()!=null){
					gameObject.GetComponent<countdownScript>().now = 
						new System.DateTime(
							int.Parse(text[4]), 
							getMonthInt(text[1]), 
							int.Parse(text[2]), 
							int.Parse(text2[0]),
							int.Parse(text2[1]),
							int.Parse(text2[2])
					);
				}
				
				//get campaign statement
				if(int.Parse(text[4]) > 2014){
					currentState = enumCampaignState.after;
					PlayerPrefs.SetInt("wasLive", 1);
					if(isLiveMenu){
						composeLiveMenu(2,false);
					}
					return;
				}else if(int.Parse(text[2])+getMonthInt(text[1])*100 >= schedule_magical){
					currentState = enumCampaignState.after;
					PlayerPrefs.SetInt("wasLive", 1);
					if(isLiveMenu){
						composeLiveMenu(2,false);
					}
				}else if(int.Parse(text[2])+getMonthInt(text[1])*100 > schedule_live){
					currentState = enumCampaignState.magical;
					PlayerPrefs.SetInt("wasLive", 1);
					if(isLiveMenu){
						composeLiveMenu(2,false);
					}
				}else if(int.Parse(text[2])+getMonthInt(text[1])*100 == schedule_live){
					if(int.Parse(text2[0]) >= liveStartHour){
						currentState = enumCampaignState.live;
						if(isLiveMenu){
							composeLiveMenu(2,false);
						}
					}else{
						currentState = enumCampaignState.countdown;
						if(isLiveMenu){
							composeLiveMenu(1,false);
						}
					}
				}else if(int.Parse(text[2])+getMonthInt(text[1])*100 >= schedule_countdown){
					currentState = enumCampaignState.countdown;
					PlayerPrefs.SetInt("wasLive", 0);
					if(isLiveMenu){
						composeLiveMenu(1,false);
					}
				}else{
					Debug.Log(schedule_countdown);
					Debug.Log(int.Parse(text[2])+getMonthInt(text[1])*100);
					currentState = enumCampaignState.before;
					PlayerPrefs.SetInt("wasLive", 0);
					if(isLiveMenu){
						composeLiveMenu(1,false);
					}
				}
				
				Debug.Log("campaignStatus : "+currentState);
			}
		
		}
	}
	
	private bool parseInts(string[] src, int start, int[] dst){
		if(src.Length < start + dst.Length){
			return false;
		}
		for(int i = 0; i < dst.Length; i++){
			if(!int.TryParse(src[start + i], out dst[i])){
				return false;
			}
		}
		return true;
	}
	
	private int getMonthInt(string month){
		switch(month){
		case"Jan":
			return 1;
		case"Feb":
			return 2;
		case"Mar":
			return 3;
		case"Apr":
			return 4;
		case"May":
			return 5;
		case"Jun":
			return 6;
		case"Jul":
			return 7;
		case"Aug":
			return 8;
		case"Oct":
			return 10;
		case"Sep":
			return 9;
		case"Nov":
			return 11;
		case"Dec":
			return 12;
		}
		return 0;
	}
	
	public void failedIAB(string ret){
		Debug.Log(ret);
	}
	public void successIAB(string id){
		Debug.Log(id);
	}
	
}
