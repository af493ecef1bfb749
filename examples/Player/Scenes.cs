/*
 * The host's part: builds in code what Unity would load for the scenes "entry" and "live" (see
 * shared/scenes.md): blank placeholder objects carrying the scripts, with the tags, names and field
 * values that the scripts look up. No art is here: materials and textures are blank.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builders for the two scenes. Each runs inside Host.LoadScene while loading is set, so Host.Added
/// wakes nothing as components are added. Only after the builder returns are all scene objects
/// woken, so every field set here is in place before any Awake or OnEnable runs.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Used both as the id of the recognizer's target entry and as the effector's targetID in Live,
	/// so the two always name the same marker.
	/// </summary>
	public const string MarkerId = "marker";

	public static void Register()
	{
		// The entry scene holds only the main object. The live scene builds the same main object
		// and adds the AR camera, target, stage and manager to it.
		Host.RegisterScene("entry", () => MainObject(sceneManager.enumScene.entry));
		Host.RegisterScene("live", Live);
	}

	/// <summary>
	/// Makes an object and gives it a tag when one is passed (null keeps the default). It then
	/// parents it and adds the components in the order given. Called inside a Host.Asset builder,
	/// the object is a prefab and is never woken.
	/// </summary>
	static GameObject Make(string name, string tag, GameObject parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.parent = parent.transform;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>
	/// Makes count children named name plus their index, each with the same component types: name
	/// "beam" and count 6 give beam0 to beam5.
	/// </summary>
	static GameObject[] Children(GameObject parent, string name, int count, params Type[] components)
	{
		return Enumerable.Range(0, count).Select(i => Make(name + i, null, parent, components)).ToArray();
	}

	static AudioClip[] Clips()
	{
		return new[] {
			new AudioClip("button", 0.3f), new AudioClip("shake", 1f), new AudioClip("blink", 0.3f), new AudioClip("box open", 1f),
			new AudioClip("title jingle", 3f), new AudioClip("song", 82f), new AudioClip("shutter", 0.5f) };
	}

	/// <summary>
	/// Builds the main object that both scenes have, with every UI script on it. It wires up the
	/// prefabs and the SpriteScript those scripts are given, and scene tells sceneManager which
	/// scene it sits in.
	/// </summary>
	static GameObject MainObject(sceneManager.enumScene scene)
	{
		// The text prefab goes to SpriteScript.text, and Live hands the same one to FPSscript.
		GameObject text = Host.Asset(() => Make("text", "text", null, typeof(TextMesh)));
		GameObject main = Make("main", "main", null, typeof(mainScript), typeof(UIManager), typeof(UIManager_method), typeof(SpriteScript), typeof(soundScript),
			typeof(screenshotScript), typeof(countdownScript), typeof(attentionScript), typeof(sceneManager));
		SpriteScript spr = main.GetComponent<SpriteScript>();
		spr.atlas = new Material();
		spr.blk = new Material();
		spr.text = text;
		// UIManager's ui field points back at the main object itself.
		main.GetComponent<UIManager>().ui = main;
		main.GetComponent<countdownScript>().spr = spr;
		main.GetComponent<attentionScript>().spr = spr;
		main.GetComponent<sceneManager>().currentScene = scene;
		main.GetComponent<sceneManager>().blackTexture = new Texture2D(1, 1);

		// Each soundScript gets its own sound prefab from SoundPrefab. The main one has a single
		// music clip; the manager's has none.
		soundScript sound = main.GetComponent<soundScript>();
		sound.sound = SoundPrefab();
		sound.bgm = new[] { new AudioClip("menu music", 120f) };
		sound.se = Clips();

		// UIManager_method shares the main SpriteScript and holds the prefabs below in its fields.
		UIManager_method ui = main.GetComponent<UIManager_method>();
		ui.spr = spr;
		ui.wwwGET = Host.Asset(() => Make("wwwGET", null, null, typeof(wwwScript)));
		ui.webView = Host.Asset(() => Make("webView", null, null, typeof(webViewController), typeof(WebViewObject)));
		// The bubble body and its ring child both carry circleScript. Only the body is marked
		// isBody and given the start and end scales.
		ui.bubble = Host.Asset(() => {
			GameObject body = Make("bubble", null, null, typeof(circleScript), typeof(autoDestuct));
			body.GetComponent<circleScript>().isBody = true;
			body.GetComponent<circleScript>().startScale = 0.2f;
			body.GetComponent<circleScript>().endScale = 1.5f;
			Make("ring", null, body, typeof(circleScript));
			return body;
		});
		ui.load = Host.Asset(() => Make("load", "loading", null, typeof(loadingScript)));
		ui.titilePlane = Host.Asset(() => {
			GameObject plane = Make("titlePlane", null, null, typeof(titleScript));
			plane.GetComponent<titleScript>().mikuPlane = Make("mikuPlane", null, plane, typeof(MeshRenderer));
			Make("logo", null, plane, typeof(logoTwinkleScript));
			// Only logoBrivivan is marked isBrivivan; logo keeps the default.
			Make("logoBrivivan", null, plane, typeof(logoTwinkleScript)).GetComponent<logoTwinkleScript>().isBrivivan = true;
			return plane;
		});
		ui.fxNoise = Host.Asset(() => Make("fxNoise", null, null, typeof(lineNoiseScprit), typeof(MeshRenderer), typeof(autoDestuct)));
		return main;
	}

	/// <summary>
	/// A fresh prefab on each call, tagged "sound", with an AudioSource and a soundEntityScript.
	/// </summary>
	static GameObject SoundPrefab()
	{
		return Host.Asset(() => Make("sound", "sound", null, typeof(AudioSource), typeof(soundEntityScript)));
	}

	static GameObject Effect(string name, string tag)
	{
		return Host.Asset(() => {
			GameObject fx = Make(name, tag, null, typeof(ParticleSystem), typeof(shurikenDestructor));
			ParticleSystem ps = fx.GetComponent<ParticleSystem>();
			ps.duration = 2f;
			ps.startLifetime = 1.5f;
			ps.emissionRate = 20f;
			return fx;
		});
	}

	/// <summary>
	/// A prefab with only the given components and no settings.
	/// </summary>
	static GameObject Blank(string name, params Type[] components)
	{
		return Host.Asset(() => Make(name, null, null, components));
	}

	/// <summary>
	/// The live scene: the main object as in entry, plus the AR camera and target, the content
	/// under arParent, the off-screen cameras and the liveManager with its prefabs.
	/// </summary>
	static void Live()
	{
		GameObject main = MainObject(sceneManager.enumScene.live);
		// FPSscript gets the same text prefab that SpriteScript holds.
		main.AddComponent<FPSscript>().text = main.GetComponent<SpriteScript>().text;

		// Tagged MainCamera so that Camera.main, which looks for that tag on an active object with
		// a Camera, finds it.
		GameObject camera = Make("SmartAR Camera", "MainCamera", null, typeof(Camera), typeof(SmartARController));
		// The inspector's value of the serialized field, as Unity sets it before Awake.
		((SmartARController.RecognizerSettings)typeof(SmartARController).GetField("recognizerSettings", BindingFlags.NonPublic | BindingFlags.Instance)
			.GetValue(camera.GetComponent<SmartARController>())).targets = new[] {
			new SmartARController.TargetEntry { id = MarkerId, fileName = Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "marker.dic") } };

		// The target and the camera's recognizer entry both use MarkerId.
		GameObject target = Make("SmartAR Target", null, null, typeof(SmartAREffector), typeof(TargetEffector));
		target.GetComponent<SmartAREffector>().targetID = MarkerId;
		// Everything the marker shows hangs under arParent, a child of the target, and liveManager
		// is given arParent below.
		GameObject arParent = Make("arParent", null, target);
		GameObject trigger = Make("trigger", null, arParent, typeof(MeshRenderer));

		// boxScript's top and blinkObj are children of the box itself.
		GameObject box = Make("brivivanBox", null, arParent, typeof(boxScript));
		box.GetComponent<boxScript>().top = Make("top", null, box, typeof(MeshRenderer));
		box.GetComponent<boxScript>().blinkObj = Make("blink", null, box, typeof(MeshRenderer));
		Make("occlusionCube", null, arParent, typeof(MeshRenderer));
		GameObject beams = Make("beams", null, arParent, typeof(beamScript));
		// beamScript gets its six beam children as one array.
		beams.GetComponent<beamScript>().beam = Children(beams, "beam", 6, typeof(MeshRenderer));
		beams.GetComponent<beamScript>().span = 0.5f;
		GameObject lights = Make("lights", null, arParent, typeof(lightWavingScript), typeof(blinkScript_tintColor), typeof(MeshRenderer));
		lights.GetComponent<lightWavingScript>().minS = 0.5f;
		lights.GetComponent<lightWavingScript>().maxS = 1.5f;
		lights.GetComponent<blinkScript_tintColor>().minA = 0.2f;
		lights.GetComponent<blinkScript_tintColor>().maxA = 0.8f;
		Make("cylumes", null, arParent, typeof(cylumeScript), typeof(MeshRenderer));
		liveCamScript liveCam = Make("liveCamera", null, arParent, typeof(liveCamScript)).GetComponent<liveCamScript>();
		liveCam.R = 100; liveCam.Rrange = 20; liveCam.Rspeed = 1; liveCam.Speed = 0.5f; liveCam.Y = 50; liveCam.Yrange = 10; liveCam.Yspeed = 1;
		Make("liveCamLookAt", "liveCamLookAt", arParent);
		Make("ssPreview", "ssPreview", arParent, typeof(previewScript), typeof(MeshRenderer));

		GameObject offScreens = Make("offScreens", null, null, typeof(offscreenCameraScript));
		// lookAt starts at the transform of lookAtDefault, a child of offScreens, so it is already
		// set when the scene wakes.
		offScreens.GetComponent<offscreenCameraScript>().lookAtDefault = Make("lookAtDefault", null, offScreens);
		offScreens.GetComponent<offscreenCameraScript>().lookAt = offScreens.GetComponent<offscreenCameraScript>().lookAtDefault.transform;

		// Tagged "manager": shurikenDestructor finds liveManager through this tag in Start, and
		// Program.DescribeScreen reads the manager's state through it.
		GameObject manager = Make("manager", "manager", null, typeof(liveManager), typeof(soundScript));
		manager.GetComponent<soundScript>().sound = SoundPrefab();
		// An empty array rather than null for the manager's music.
		manager.GetComponent<soundScript>().bgm = new AudioClip[0];
		manager.GetComponent<soundScript>().se = Clips();
		liveManager m = manager.GetComponent<liveManager>();
		// liveManager uses the main object's SpriteScript rather than one of its own.
		m.spr = main.GetComponent<SpriteScript>();
		m.arParent = arParent;
		m.triggerObj = trigger.GetComponent<MeshRenderer>();
		m.brivivanBox = box;
		m.offScreens = offScreens;
		// Must be set before the mikuStage builder below runs, because that builder copies
		// m.stageMat into mikuStageScript. If it were set after that builder, the stage would get
		// null.
		m.stageMat = new Material();
		m.beamMat = new Material();
		m.boxProjector = Blank("boxProjector");
		m.fx_boxopen = Blank("fx_boxopen");
		m.fx_line = Blank("fx_line", typeof(trailScript));
		m.fx_digital = Blank("fx_digital", typeof(digitalScript));
		// Built with ParticleEmitter and particleScript rather than through Effect. It therefore
		// has no shurikenDestructor and takes no palette colour from a tag.
		m.fx_screenNoise = Host.Asset(() => {
			GameObject fx = Make("fx_screenNoise", null, null, typeof(particleScript), typeof(ParticleEmitter));
			fx.GetComponent<particleScript>().lifetime_Emit = 1f;
			fx.GetComponent<particleScript>().lifetime_Entity = 2f;
			return fx;
		});
		// The tag puts each effect in group A, B, C or D. shurikenDestructor passes it to
		// liveManager.getCurrentColor, so the tag decides which palette colour each effect takes.
		m.fx_drop = Effect("fx_drop", "timeManaged_A");
		m.fx_beatA = Effect("fx_beatA", "timeManaged_A");
		m.fx_jump = Effect("fx_jump", "timeManaged_A");
		m.fx_star = Effect("fx_star", "timeManaged_A");
		m.fx_love = Effect("fx_love", "timeManaged_A");
		m.fx_dream = Effect("fx_dream", "timeManaged_A");
		m.fx_ambientA = Effect("fx_ambientA", "timeManaged_B");
		m.fx_ambientB = Effect("fx_ambientB", "timeManaged_B");
		m.fx_ambientC = Effect("fx_ambientC", "timeManaged_B");
		m.fx_ambientD = Effect("fx_ambientD", "timeManaged_B");
		m.fx_mikuArise = Effect("fx_mikuArise", "timeManaged_B");
		m.fx_fadeA = Effect("fx_fadeA", "timeManaged_C");
		m.fx_fadeB = Effect("fx_fadeB", "timeManaged_C");
		m.fx_fadeC = Effect("fx_fadeC", "timeManaged_C");
		m.fx_constration = Effect("fx_constration", "timeManaged_C");
		m.fx_hand = Effect("fx_hand", "timeManaged_C");
		m.fx_digitalV = Effect("fx_digitalV", "timeManaged_D");

		// The effects made inside this builder are prefabs too. Host.Asset restores the outer flag
		// when the nested call ends, so creatingAssets stays set until the miku builder returns.
		m.miku = Host.Asset(() => {
			GameObject miku = Make("miku", null, null, typeof(mikuScript), typeof(Animator), typeof(HandScript), typeof(facialScript), typeof(SkinnedMeshRenderer));
			mikuScript ms = miku.GetComponent<mikuScript>();
			ms.fx_twinkle = Effect("fx_twinkle", "timeManaged_A");
			ms.fx_wink = Effect("fx_wink", "timeManaged_A");
			ms.leftHand = Make("leftHand", null, miku).transform;
			ms.rightHand = Make("rightHand", null, miku).transform;
			// Fifteen finger transforms for each hand, each a child of its hand object.
			miku.GetComponent<HandScript>().fingersL = Children(ms.leftHand.gameObject, "finger", 15).Select(g => g.transform).ToArray();
			miku.GetComponent<HandScript>().fingersR = Children(ms.rightHand.gameObject, "finger", 15).Select(g => g.transform).ToArray();
			miku.GetComponent<facialScript>().skin = miku.GetComponent<SkinnedMeshRenderer>();
			return miku;
		});
		m.mikuStage = Host.Asset(() => {
			GameObject stage = Make("mikuStage", "mikuStage", null, typeof(mikuStageScript));
			mikuStageScript s = stage.GetComponent<mikuStageScript>();
			s.stageMat = m.stageMat;
			// The same component lists serve all four floor rings and all three wall rings.
			Type[] ring = { typeof(mikuStageScript_ring), typeof(uvScript), typeof(MeshRenderer) };
			Type[] wall = { typeof(mikuStageScript_wall), typeof(uvScript), typeof(MeshRenderer) };
			s.floorRing_Inner = Make("floorRing_Inner", null, stage, ring);
			s.floorRing_Middle = Make("floorRing_Middle", null, stage, ring);
			s.floorRing_Outer = Make("floorRing_Outer", null, stage, ring);
			s.floorRing_SupermeOuter = Make("floorRing_SupermeOuter", null, stage, ring);
			s.wallRing_A = Make("wallRing_A", null, stage, wall);
			s.wallRing_B = Make("wallRing_B", null, stage, wall);
			s.wallRing_Dash = Make("wallRing_Dash", null, stage, wall);
			return stage;
		});
		m.mikuScreen = Blank("mikuScreen", typeof(ScreenScript));
		// The arena floor, two screens and two misc objects go into arenaScript's fields. The ceil
		// child is made but assigned to no field.
		m.arena = Host.Asset(() => {
			GameObject arena = Make("Arena", null, null, typeof(arenaScript));
			arenaScript a = arena.GetComponent<arenaScript>();
			a.arena_floor = Make("arena_floor", null, arena, typeof(arenaScript_floor));
			a.screen = Children(arena, "screen", 2, typeof(livescreenScript));
			a.misc = Children(arena, "misc", 2, typeof(MeshRenderer));
			Make("ceil", null, arena, typeof(arenaScript_ceil));
			return arena;
		});
		// Unlike miku's, these fingers are direct children of liveEnd itself.
		m.liveEnd = Host.Asset(() => {
			GameObject end = Make("liveEnd", null, null, typeof(HandScript_end), typeof(facialScript_end), typeof(SkinnedMeshRenderer));
			end.GetComponent<HandScript_end>().fingersL = Children(end, "fingerL", 15).Select(g => g.transform).ToArray();
			end.GetComponent<HandScript_end>().fingersR = Children(end, "fingerR", 15).Select(g => g.transform).ToArray();
			end.GetComponent<facialScript_end>().skin = end.GetComponent<SkinnedMeshRenderer>();
			return end;
		});
		m.thankyou = Host.Asset(() => {
			GameObject thanks = Make("thankyou", null, null, typeof(meshCombineScript));
			thanks.GetComponent<meshCombineScript>().margedMaterial = new Material();
			foreach (GameObject part in Children(thanks, "letter", 3, typeof(MeshFilter), typeof(MeshRenderer)))
				part.GetComponent<MeshFilter>().mesh = new Mesh { vertices = new UnityEngine.Vector3[3], triangles = new[] { 0, 1, 2 } };
			return thanks;
		});
	}
}
