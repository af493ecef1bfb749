/*
 * Builds screen-space UI from textured quads cut out of one atlas, and from TextMesh labels,
 * placing them in a world region centred on (0, uiCamY). A UI name is looked up in idTable to get
 * an entry index, and that index selects eight UV floats in uvBuffer. addUI turns those floats
 * into a quad sized in atlas pixels and placed using 720x1280 reference-screen pixels. Each
 * created object is stored under a caller-chosen key in lstSprite or lstText, and the move, scale,
 * rotate, slide, pop and delete calls act only on keys still present. Slide-out and pop-out drop
 * the key without destroying the object, so afterwards only the tag search in clearUI can reach it
 * from here.
 */
using UnityEngine;
using System.Collections;

public class SpriteScript : MonoBehaviour {
	/// <summary>
	/// Material drawn on every addUI quad; the UVs in uvBuffer are read as fractions of this
	/// texture.
	/// </summary>
	public Material atlas;
	/// <summary>
	/// Material for the full-screen quad made by addShadow.
	/// </summary>
	public Material blk;
	/// <summary>
	/// Prefab cloned by addText; it must carry a TextMesh component, because addText and setText
	/// write its text.
	/// </summary>
	public GameObject text;

	/// <summary>
	/// Pixel width of the atlas texture, used in addUI to turn UV fractions back into pixel sizes.
	/// </summary>
	static float atlasSize=2048.0f;
	
	/// <summary>
	/// Maps a caller key to its quad GameObject; addShadow also stores its quad here under the key
	/// "reserved_shadow".
	/// </summary>
	private Hashtable lstSprite=new Hashtable();
	/// <summary>
	/// Maps a caller key to its cloned text GameObject.
	/// </summary>
	private Hashtable lstText=new Hashtable();
	/// <summary>
	/// Maps an atlas name to its entry index in uvBuffer; it is filled once in Awake.
	/// </summary>
	private Hashtable idTable=new Hashtable();
	
	/// <summary>
	/// Eight floats per entry: entry i occupies uvBuffer[i*8] to uvBuffer[i*8+7]. addUI takes the
	/// quad width from [0]-[2] and the height from [7]-[5], and gives its vertices 0 to 3 the UV
	/// pairs ([4],[5]), ([0],[1]), ([6],[7]) and ([2],[3]).
	/// </summary>
	private static float[] uvBuffer={
	0.8496094f, 0.3046875f, 0.828125f, 0.2851563f, 0.828125f, 0.3046875f, 0.8496094f, 0.2851563f,
	0.7827148f, 0.171875f, 0.7265625f, 0.1533203f, 0.7265625f, 0.171875f, 0.7827148f, 0.1533203f,
	0.9057617f, 0.125f, 0.8203125f, 0.1152344f, 0.8203125f, 0.125f, 0.9057617f, 0.1152344f,
	0.9926758f, 0.109375f, 0.9609375f, 0.07861328f, 0.9609375f, 0.109375f, 0.9926758f, 0.07861328f,
	0.9951172f, 0.125f, 0.9140625f, 0.1152344f, 0.9140625f, 0.125f, 0.9951172f, 0.1152344f,
	0.9892578f, 0.0390625f, 0.953125f, 0.009277344f, 0.953125f, 0.0390625f, 0.9892578f, 0.009277344f,
	0.7387695f, 0.125f, 0.6640625f, 0.1152344f, 0.6640625f, 0.125f, 0.7387695f, 0.1152344f,
	0.8115234f, 0.125f, 0.7421875f, 0.1152344f, 0.7421875f, 0.125f, 0.8115234f, 0.1152344f,
	0.7602539f, 0.140625f, 0.6171875f, 0.1313477f, 0.6171875f, 0.140625f, 0.7602539f, 0.1313477f,
	0.7202148f, 0.171875f, 0.6875f, 0.159668f, 0.6875f, 0.171875f, 0.7202148f, 0.159668f,
	0.9921875f, 1.0f, 0.640625f, 0.5512695f, 0.640625f, 1.0f, 0.9921875f, 0.5512695f,
	0.9902344f, 0.0703125f, 0.9609375f, 0.04345703f, 0.9609375f, 0.0703125f, 0.9902344f, 0.04345703f,
	0.9902344f, 0.1484375f, 0.7265625f, 0.1445313f, 0.7265625f, 0.1484375f, 0.9902344f, 0.1445313f,
	0.8886719f, 0.28125f, 0.7890625f, 0.1816406f, 0.7890625f, 0.28125f, 0.8886719f, 0.1816406f,
	0.71875f, 0.15625f, 0.609375f, 0.1464844f, 0.609375f, 0.15625f, 0.71875f, 0.1464844f,
	0.6811523f, 0.171875f, 0.6484375f, 0.159668f, 0.6484375f, 0.171875f, 0.6811523f, 0.159668f,
	0.9902344f, 0.28125f, 0.890625f, 0.1816406f, 0.890625f, 0.28125f, 0.9902344f, 0.1816406f,
	0.9960938f, 0.140625f, 0.765625f, 0.1289063f, 0.765625f, 0.140625f, 0.9960938f, 0.1289063f,
	0.9936523f, 0.1757813f, 0.796875f, 0.1533203f, 0.796875f, 0.1757813f, 0.9936523f, 0.1533203f,
	0.7817383f, 0.3125f, 0.7109375f, 0.2504883f, 0.7109375f, 0.3125f, 0.7817383f, 0.2504883f,
	0.7036133f, 0.2421875f, 0.6328125f, 0.1801758f, 0.6328125f, 0.2421875f, 0.7036133f, 0.1801758f,
	0.7817383f, 0.2421875f, 0.7109375f, 0.1801758f, 0.7109375f, 0.2421875f, 0.7817383f, 0.1801758f,
	0.7036133f, 0.3125f, 0.6328125f, 0.2504883f, 0.6328125f, 0.3125f, 0.7036133f, 0.2504883f,
	0.9179688f, 0.34375f, 0.890625f, 0.2983398f, 0.890625f, 0.34375f, 0.9179688f, 0.2983398f,
	0.9785156f, 0.34375f, 0.9375f, 0.2900391f, 0.9375f, 0.34375f, 0.9785156f, 0.2900391f,
	0.9858398f, 0.40625f, 0.71875f, 0.3867188f, 0.71875f, 0.40625f, 0.9858398f, 0.3867188f,
	0.9819336f, 0.375f, 0.734375f, 0.3554688f, 0.734375f, 0.375f, 0.9819336f, 0.3554688f,
	0.9921875f, 0.546875f, 0.640625f, 0.4135742f, 0.640625f, 0.546875f, 0.9921875f, 0.4135742f,
	0.9467773f, 0.109375f, 0.671875f, 0.07470703f, 0.671875f, 0.109375f, 0.9467773f, 0.07470703f,
	0.9458008f, 0.0625f, 0.875f, 0.0004882813f, 0.875f, 0.0625f, 0.9458008f, 0.0004882813f,
	0.8676758f, 0.0625f, 0.796875f, 0.0004882813f, 0.796875f, 0.0625f, 0.8676758f, 0.0004882813f,
	0.7895508f, 0.0625f, 0.71875f, 0.0004882813f, 0.71875f, 0.0625f, 0.7895508f, 0.0004882813f,
	0.7114258f, 0.0625f, 0.640625f, 0.0004882813f, 0.640625f, 0.0625f, 0.7114258f, 0.0004882813f,
	0.8222656f, 0.3125f, 0.796875f, 0.2875977f, 0.796875f, 0.3125f, 0.8222656f, 0.2875977f,
	0.03955078f, 0.0390625f, 0.0078125f, 0.008300781f, 0.0078125f, 0.0390625f, 0.03955078f, 0.008300781f,
	0.07861328f, 0.0390625f, 0.046875f, 0.008300781f, 0.046875f, 0.0390625f, 0.07861328f, 0.008300781f,
	0.1176758f, 0.0390625f, 0.0859375f, 0.008300781f, 0.0859375f, 0.0390625f, 0.1176758f, 0.008300781f,
	0.1567383f, 0.0390625f, 0.125f, 0.008300781f, 0.125f, 0.0390625f, 0.1567383f, 0.008300781f,
	0.1958008f, 0.0390625f, 0.1640625f, 0.008300781f, 0.1640625f, 0.0390625f, 0.1958008f, 0.008300781f,
	0.2348633f, 0.0390625f, 0.203125f, 0.008300781f, 0.203125f, 0.0390625f, 0.2348633f, 0.008300781f,
	0.2739258f, 0.0390625f, 0.2421875f, 0.008300781f, 0.2421875f, 0.0390625f, 0.2739258f, 0.008300781f,
	0.3129883f, 0.0390625f, 0.28125f, 0.008300781f, 0.28125f, 0.0390625f, 0.3129883f, 0.008300781f,
	0.03710938f, 0.0703125f, 0.0078125f, 0.04345703f, 0.0078125f, 0.0703125f, 0.03710938f, 0.04345703f,
	0.07617188f, 0.0703125f, 0.046875f, 0.04345703f, 0.046875f, 0.0703125f, 0.07617188f, 0.04345703f,
	0.1152344f, 0.0703125f, 0.0859375f, 0.04345703f, 0.0859375f, 0.0703125f, 0.1152344f, 0.04345703f,
	0.1542969f, 0.0703125f, 0.125f, 0.04345703f, 0.125f, 0.0703125f, 0.1542969f, 0.04345703f,
	0.1933594f, 0.0703125f, 0.1640625f, 0.04345703f, 0.1640625f, 0.0703125f, 0.1933594f, 0.04345703f,
	0.2324219f, 0.0703125f, 0.203125f, 0.04345703f, 0.203125f, 0.0703125f, 0.2324219f, 0.04345703f,
	0.2714844f, 0.0703125f, 0.2421875f, 0.04345703f, 0.2421875f, 0.0703125f, 0.2714844f, 0.04345703f,
	0.3105469f, 0.0703125f, 0.28125f, 0.04345703f, 0.28125f, 0.0703125f, 0.3105469f, 0.04345703f,
	0.04394531f, 0.109375f, 0.0078125f, 0.07958984f, 0.0078125f, 0.109375f, 0.04394531f, 0.07958984f,
	0.08300781f, 0.109375f, 0.046875f, 0.07958984f, 0.046875f, 0.109375f, 0.08300781f, 0.07958984f,
	0.1220703f, 0.109375f, 0.0859375f, 0.07958984f, 0.0859375f, 0.109375f, 0.1220703f, 0.07958984f,
	0.1611328f, 0.109375f, 0.125f, 0.07958984f, 0.125f, 0.109375f, 0.1611328f, 0.07958984f,
	0.2001953f, 0.109375f, 0.1640625f, 0.07958984f, 0.1640625f, 0.109375f, 0.2001953f, 0.07958984f,
	0.2392578f, 0.109375f, 0.203125f, 0.07958984f, 0.203125f, 0.109375f, 0.2392578f, 0.07958984f,
	0.2783203f, 0.109375f, 0.2421875f, 0.07958984f, 0.2421875f, 0.109375f, 0.2783203f, 0.07958984f,
	0.3173828f, 0.109375f, 0.28125f, 0.07958984f, 0.28125f, 0.109375f, 0.3173828f, 0.07958984f,
	0.02929688f, 0.125f, 0.0234375f, 0.1181641f, 0.0234375f, 0.125f, 0.02929688f, 0.1181641f,
	0.03662109f, 0.125f, 0.03125f, 0.1181641f, 0.03125f, 0.125f, 0.03662109f, 0.1181641f,
	0.04541016f, 0.125f, 0.0390625f, 0.1176758f, 0.0390625f, 0.125f, 0.04541016f, 0.1176758f,
	0.02001953f, 0.125f, 0.015625f, 0.1181641f, 0.015625f, 0.125f, 0.02001953f, 0.1181641f,
	0.01220703f, 0.125f, 0.0078125f, 0.1181641f, 0.0078125f, 0.125f, 0.01220703f, 0.1181641f,
	0.05224609f, 0.125f, 0.046875f, 0.1176758f, 0.046875f, 0.125f, 0.05224609f, 0.1176758f,
	0.06005859f, 0.125f, 0.0546875f, 0.1176758f, 0.0546875f, 0.125f, 0.06005859f, 0.1176758f,
	0.06738281f, 0.125f, 0.0625f, 0.1176758f, 0.0625f, 0.125f, 0.06738281f, 0.1176758f,
	0.5209961f, 0.0859375f, 0.328125f, 0.05761719f, 0.328125f, 0.0859375f, 0.5209961f, 0.05761719f,
	0.4711914f, 0.1875f, 0.3203125f, 0.1591797f, 0.3203125f, 0.1875f, 0.4711914f, 0.1591797f,
	0.3125f, 0.25f, 0.1875f, 0.125f, 0.1875f, 0.25f, 0.3125f, 0.125f,
	0.5375977f, 0.15625f, 0.3203125f, 0.1274414f, 0.3203125f, 0.15625f, 0.5375977f, 0.1274414f,
	0.1791992f, 0.3125f, 0.0f, 0.1269531f, 0.0f, 0.3125f, 0.1791992f, 0.1269531f,
	0.6206055f, 0.25f, 0.53125f, 0.1640625f, 0.53125f, 0.25f, 0.6206055f, 0.1640625f,
	0.3310547f, 0.796875f, 0.0f, 0.5561523f, 0.0f, 0.796875f, 0.3310547f, 0.5561523f,
	0.246582f, 0.828125f, 0.0f, 0.7993164f, 0.0f, 0.828125f, 0.246582f, 0.7993164f,
	0.6289063f, 0.40625f, 0.5f, 0.2558594f, 0.5f, 0.40625f, 0.6289063f, 0.2558594f,
	0.4882813f, 0.390625f, 0.359375f, 0.2402344f, 0.359375f, 0.390625f, 0.4882813f, 0.2402344f,
	0.6308594f, 0.5625f, 0.484375f, 0.4160156f, 0.484375f, 0.5625f, 0.6308594f, 0.4160156f,
	0.4780273f, 0.546875f, 0.328125f, 0.3974609f, 0.328125f, 0.546875f, 0.4780273f, 0.3974609f,
	0.2871094f, 0.546875f, 0.0f, 0.5048828f, 0.0f, 0.546875f, 0.2871094f, 0.5048828f,
	0.2871094f, 0.5f, 0.0f, 0.4580078f, 0.0f, 0.5f, 0.2871094f, 0.4580078f,
	0.2871094f, 0.453125f, 0.0f, 0.4111328f, 0.0f, 0.453125f, 0.2871094f, 0.4111328f,
	0.2871094f, 0.40625f, 0.0f, 0.3642578f, 0.0f, 0.40625f, 0.2871094f, 0.3642578f,
	0.6308594f, 1.0f, 0.34375f, 0.5732422f, 0.34375f, 1.0f, 0.6308594f, 0.5732422f,
	0.3447266f, 0.328125f, 0.1875f, 0.2578125f, 0.1875f, 0.328125f, 0.3447266f, 0.2578125f,
	0.8779297f, 0.3125f, 0.859375f, 0.2939453f, 0.859375f, 0.3125f, 0.8779297f, 0.2939453f,
	0.5102539f, 0.234375f, 0.3203125f, 0.1953125f, 0.3203125f, 0.234375f, 0.5102539f, 0.1953125f,
	0.2871094f, 0.921875f, 0.0f, 0.8320313f, 0.0f, 0.921875f, 0.2871094f, 0.8320313f,
	0.03125f, 1.0f, 0.0f, 0.96875f, 0.0f, 1.0f, 0.03125f, 0.96875f,
	0.6152344f, 0.046875f, 0.328125f, 0.004882813f, 0.328125f, 0.046875f, 0.6152344f, 0.004882813f,
	0.2202148f, 0.953125f, 0.0f, 0.9321289f, 0.0f, 0.953125f, 0.2202148f, 0.9321289f,
	0.0f
	};
	
	/// <summary>
	/// World y of the centre of the UI area; every converted screen y has this value added to it.
	/// </summary>
	public static float uiCamY=-100.0f;
	/// <summary>
	/// The 720-pixel reference width spans this many world units, about 0.01778 units per pixel.
	/// </summary>
	public static float widthScale=12.8f;
	/// <summary>
	/// The 1280-pixel reference height spans this many world units, 0.015625 units per pixel.
	/// </summary>
	public static float heightScale=20.0f;
	public static float widthScreen=720.0f;
	public static float heightScreen=1280.0f;
	
	// Use this for initialization
	void Awake () {
		// Names must be unique, because Hashtable.Add throws on a duplicate key. Each number must
		// match that entry's row in uvBuffer.
		idTable.Add("btnPlay",0);
		idTable.Add("btnPhotomode",1);
		idTable.Add("txtEFFECT_COLOR",2);
		idTable.Add("iconEffect",3);
		idTable.Add("txtSTAGE_COLOR",4);
		idTable.Add("iconStage",5);
		idTable.Add("txtLYRICS_OFF",6);
		idTable.Add("txtLYRICS_ON",7);
		idTable.Add("txtCHEMICAL_LIGHT_COLOR",8);
		idTable.Add("iconLyricON",9);
		idTable.Add("bgShadow",10);
		idTable.Add("iconLight",11);
		idTable.Add("line",12);
		idTable.Add("iconScreenshot",13);
		idTable.Add("txtTAKE_SCREENSHOT",14);
		idTable.Add("iconLyricOFF",15);
		idTable.Add("btnTwitter",16);
		idTable.Add("txtSHARE",17);
		idTable.Add("logo_small",18);
		idTable.Add("iconD",19);
		idTable.Add("iconC",20);
		idTable.Add("iconB",21);
		idTable.Add("iconA",22);
		idTable.Add("btnCancel",23);
		idTable.Add("btnOK",24);
		idTable.Add("txtMenuBack",25);
		idTable.Add("txtTitleBakc",26);
		idTable.Add("lblDialog",27);
		idTable.Add("txtError",28);
		idTable.Add("iconActive0",29);
		idTable.Add("iconActive1",30);
		idTable.Add("iconActive2",31);
		idTable.Add("iconActive3",32);
		idTable.Add("iconNew",33);
		idTable.Add("iconEffect0",34);
		idTable.Add("iconEffect1",35);
		idTable.Add("iconEffect2",36);
		idTable.Add("iconEffect3",37);
		idTable.Add("iconEffect4",38);
		idTable.Add("iconEffect5",39);
		idTable.Add("iconEffect6",40);
		idTable.Add("iconEffect7",41);
		idTable.Add("iconLight0",42);
		idTable.Add("iconLight1",43);
		idTable.Add("iconLight2",44);
		idTable.Add("iconLight3",45);
		idTable.Add("iconLight4",46);
		idTable.Add("iconLight5",47);
		idTable.Add("iconLight6",48);
		idTable.Add("iconLight7",49);
		idTable.Add("iconStage0",50);
		idTable.Add("iconStage1",51);
		idTable.Add("iconStage2",52);
		idTable.Add("iconStage3",53);
		idTable.Add("iconStage4",54);
		idTable.Add("iconStage5",55);
		idTable.Add("iconStage6",56);
		idTable.Add("iconStage7",57);
		idTable.Add("num0",58);
		idTable.Add("num7",59);
		idTable.Add("num6",60);
		idTable.Add("num5",61);
		idTable.Add("num4",62);
		idTable.Add("num3",63);
		idTable.Add("num2",64);
		idTable.Add("num1",65);
		idTable.Add("txtAttentionA",66);
		idTable.Add("txtAttentionB",67);
		idTable.Add("loading",68);
		idTable.Add("txtAttentionC",69);
		idTable.Add("lblGuid",70);
		idTable.Add("txtClosedTitle",71);
		idTable.Add("titleLogo",72);
		idTable.Add("copyright_screenshot",73);
		idTable.Add("attention03B",74);
		idTable.Add("attention03A",75);
		idTable.Add("attention02",76);
		idTable.Add("attention01",77);
		idTable.Add("btnReplay",78);
		idTable.Add("btnExit",79);
		idTable.Add("btnClosed",80);
		idTable.Add("btnEnter",81);
		idTable.Add("menu_window",82);
		idTable.Add("brivivan_logo_chief",83);
		idTable.Add("btnEnd",84);
		idTable.Add("txtClosed",85);
		idTable.Add("productLink",86);
		idTable.Add("color",87);
		idTable.Add("btn_backToMenu",88);
		idTable.Add("txtPDF",89);
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	/// <summary>
	/// Converts a pointer position in real screen pixels to UI world space, using Screen.width and
	/// Screen.height rather than the 720x1280 reference, and without flipping y. For example, the
	/// screen centre gives (0, uiCamY, depth), and x equal to Screen.width gives 6.4.
	/// </summary>
	public Vector3 getPositionByTap(float x, float y, float depth){
		return new Vector3(((x-(Screen.width*0.5f))/(Screen.width*1.0f))*widthScale,((y-(Screen.height*0.5f))/(Screen.height*1.0f))*heightScale+uiCamY,depth);
	}
	
	/// <summary>
	/// Creates a quad for atlas entry uiName at reference pixel (screenX, screenY), with y measured
	/// down from the top, and registers it under key. startX and startY are given in the same
	/// pixels and are handed to UIpartsScript; a zero sets that axis' lock flag. delay goes to
	/// UIpartsScript and, when isPop is true, also to an added UIpopScript.
	/// </summary>
	public void addUI(string key,string uiName,float screenX,float screenY,float Depth,float startX,float startY,bool isCenter,bool isPop,float delay){
		// The missing name is only logged here; the idTable lookups below still use uiName.
		if(idTable.Contains(uiName)==false){
			Debug.Log("UI create error. missing ->"+uiName);
		}
		// An existing key returns before anything is created, so the later lstSprite.Add cannot
		// throw on a duplicate.
		if(lstSprite.Contains(key)==true)return;
		GameObject sprite = new GameObject("ui");
        sprite.tag="ui";
		MeshFilter spriteMeshFilter = sprite.AddComponent<MeshFilter>();
        MeshRenderer spriteRenderer = sprite.AddComponent<MeshRenderer >();
        spriteRenderer.material=atlas;
        spriteMeshFilter.mesh = new Mesh();
        // Reading sharedMesh returns the Mesh just assigned, so the vertex, triangle and UV writes
        // below change the mesh that is drawn.
        Mesh spriteMesh = spriteMeshFilter.sharedMesh;
        spriteMesh.name = "ui";

		// World units per full atlas width: 2048/720*12.8 ≈ 36.41. A UV width of 0.03125 (64 atlas
		// pixels) therefore becomes about 1.138 units. Height is multiplied by this same factor,
		// so quads keep the atlas pixel aspect even though screen y uses a smaller units-per-pixel
		// value.
		float sizeX=atlasSize/widthScreen*widthScale;
        // Examples: screenX 360 gives 0, and screenX 0 gives -6.4.
        float PosX=((screenX-(widthScreen*0.5f))/widthScreen)*widthScale;
        // Negating the scale measures y from the top. For example, screenY 0 gives +10 (world -90
        // after adding uiCamY), and 1280 gives -10.
        float PosY=((screenY-(heightScreen*0.5f))/heightScreen)*-heightScale;
		
		// A centred quad has its pivot in the middle, so scaleUI's localScale and any rotation act
		// about the centre instead of a corner.
		if(isCenter==true){
	        spriteMesh.vertices=new Vector3[]{
                new Vector3((uvBuffer[(int)idTable[uiName]*8]-uvBuffer[(int)idTable[uiName]*8+2])*sizeX*-0.5f,(uvBuffer[(int)idTable[uiName]*8+7]-uvBuffer[(int)idTable[uiName]*8+5])*sizeX*-0.5f,0.0f		),
                new Vector3((uvBuffer[(int)idTable[uiName]*8]-uvBuffer[(int)idTable[uiName]*8+2])*sizeX*0.5f,(uvBuffer[(int)idTable[uiName]*8+7]-uvBuffer[(int)idTable[uiName]*8+5])*sizeX*-0.5f,0.0f		),
                new Vector3((uvBuffer[(int)idTable[uiName]*8]-uvBuffer[(int)idTable[uiName]*8+2])*sizeX*0.5f,(uvBuffer[(int)idTable[uiName]*8+7]-uvBuffer[(int)idTable[uiName]*8+5])*sizeX*0.5f,0.0f		),
                new Vector3((uvBuffer[(int)idTable[uiName]*8]-uvBuffer[(int)idTable[uiName]*8+2])*sizeX*-0.5f,(uvBuffer[(int)idTable[uiName]*8+7]-uvBuffer[(int)idTable[uiName]*8+5])*sizeX*0.5f,0.0f		)};
		}else{
			// The non-centred quad has vertex 0 at the object origin, so the given screen point is
			// a corner of the sprite.
			spriteMesh.vertices=new Vector3[]{
                new Vector3(0,0,0		),
                new Vector3((uvBuffer[(int)idTable[uiName]*8]-uvBuffer[(int)idTable[uiName]*8+2])*sizeX,0,0		),
                new Vector3((uvBuffer[(int)idTable[uiName]*8]-uvBuffer[(int)idTable[uiName]*8+2])*sizeX,(uvBuffer[(int)idTable[uiName]*8+7]-uvBuffer[(int)idTable[uiName]*8+5])*sizeX,0.0f		),
                new Vector3(0,(uvBuffer[(int)idTable[uiName]*8+7]-uvBuffer[(int)idTable[uiName]*8+5])*sizeX,0.0f		)};
        }

        // Two triangles share the diagonal from vertex 0 to vertex 2.
        spriteMesh.triangles = new int[] {0, 1, 2, 2, 3, 0};
        spriteMesh.uv=new Vector2[]{
			new Vector2(uvBuffer[(int)idTable[uiName]*8+4],uvBuffer[(int)idTable[uiName]*8+5]),
			new Vector2(uvBuffer[(int)idTable[uiName]*8],uvBuffer[(int)idTable[uiName]*8+1]),
			new Vector2(uvBuffer[(int)idTable[uiName]*8+6],uvBuffer[(int)idTable[uiName]*8+7]),
			new Vector2(uvBuffer[(int)idTable[uiName]*8+2],uvBuffer[(int)idTable[uiName]*8+3])
		};
        spriteMesh.RecalculateNormals();
        spriteMesh.RecalculateBounds();
		
		sprite.transform.position=new Vector3(PosX,uiCamY+(PosY),Depth);
		sprite.AddComponent<UIpartsScript>();
		// The lock flags are decided from the raw pixel values, before conversion, because pixel 0
		// does not convert to world 0: x 0 becomes -6.4.
		if(startX==0){
			sprite.GetComponent<UIpartsScript>().lockX=true;
		}
		if(startY==0){
			sprite.GetComponent<UIpartsScript>().lockY=true;
		}

		startX=((startX-(widthScreen*0.5f))/widthScreen)*widthScale;
		startY*=-1;
		startY+=heightScreen;
		startY=((startY-(heightScreen*0.5f))/heightScreen)*heightScale;

		// All of these UIpartsScript fields are set before init() is called.
		sprite.GetComponent<UIpartsScript>().x=startX;
		sprite.GetComponent<UIpartsScript>().y=uiCamY+startY;
		sprite.GetComponent<UIpartsScript>().delay=delay;
		sprite.GetComponent<UIpartsScript>().init();
		if(isPop==true){
			// Only quads created with isPop true get a UIpopScript, and popOutUI needs one.
			sprite.AddComponent<UIpopScript>();	
			sprite.GetComponent<UIpopScript>().isPopUp=true;
			sprite.GetComponent<UIpopScript>().delay=delay;
		}
		
		sprite.layer=10;

		lstSprite.Add(key,sprite);
		// Optimize runs after the mesh data is complete.
		spriteMesh.Optimize();
	}
	
	/// <summary>
	/// Destroys the quad and removes its key; an unknown key does nothing.
	/// </summary>
	public void deleteUI(string key){
		if(lstSprite.ContainsKey(key)==false)return;
		Destroy((GameObject)lstSprite[key]);
		
		lstSprite.Remove(key);
	}
	
	/// <summary>
	/// The key is removed at once, even though the object lives for delay more seconds, so the key
	/// can be reused right away.
	/// </summary>
	public void deleteUI_delay(string key,float delay){
		if(lstSprite.ContainsKey(key)==false)return;
		Destroy((GameObject)lstSprite[key],delay);
		
		lstSprite.Remove(key);	
	}
	
	/// <summary>
	/// Takes toX and toY in reference pixels, like startX and startY in addUI. A zero target locks
	/// that axis and a non-zero one unlocks it, because both branches reset the flag.
	/// </summary>
	public void slideOutUI(string key,float toX,float toY,bool addUpdate){
		if(lstSprite.ContainsKey(key)==false)return;
		GameObject spr=(GameObject)lstSprite[key];
		
		if(toX==0){
			spr.GetComponent<UIpartsScript>().lockX=true;
		}else{
			spr.GetComponent<UIpartsScript>().lockX=false;
		}
		if(toY==0){
			spr.GetComponent<UIpartsScript>().lockY=true;
		}else{
			spr.GetComponent<UIpartsScript>().lockY=false;
		}
		
		toX=((toX-(widthScreen*0.5f))/widthScreen)*widthScale;
		toY*=-1;
		toY+=heightScreen;
		toY=((toY-(heightScreen*0.5f))/heightScreen)*heightScale;
		
		// The y target receives uiCamY here, after the shared pixel conversion.
		spr.GetComponent<UIpartsScript>().slideOut(toX,toY+uiCamY);

		if(addUpdate==true){
			// forceUpdate is called only when the caller asks for it with addUpdate.
			spr.GetComponent<UIpartsScript>().forceUpdate();
		}
		// The object is not destroyed here; the key is only forgotten, so later calls with it do
		// nothing and a new addUI with it can proceed.
		lstSprite.Remove(key);	
	}
	
	/// <summary>
	/// Destroys every scene object tagged "ui", which includes quads already dropped from lstSprite
	/// by slideOutUI or popOutUI. It then empties the table so all keys are free again.
	/// </summary>
	public void clearUI(){
		GameObject[] tempBack_array = GameObject.FindGameObjectsWithTag("ui");
		for (int i = 0; i < tempBack_array.Length; i++) {
			Destroy(tempBack_array[i]);
		}
        lstSprite.Clear();
	}
	
	/// <summary>
	/// Moves an existing quad to reference pixels using the same mapping as addUI, and keeps its
	/// depth (z) unchanged.
	/// </summary>
	public void moveUI(string key,float screenX,float screenY){
		if(lstSprite.ContainsKey(key)==false)return;
		
		float x=((screenX-(widthScreen*0.5f))/widthScreen)*widthScale;
		float y=((screenY-(heightScreen*0.5f))/heightScreen)*-heightScale;
		GameObject spr=(GameObject)lstSprite[key];
	
		spr.transform.position=new Vector3(x,uiCamY+y,spr.transform.position.z);
	}
	
	public void rotateUI(string key,float angle){
		if(lstSprite.ContainsKey(key)==false)return;
		
		GameObject spr=(GameObject)lstSprite[key];
		// The angle is stored on UIpartsScript and is not applied to the transform here.
		spr.GetComponent<UIpartsScript>().rotation=angle;
	}
	
	public void scaleUI(string key,float scaleX,float scaleY){
		if(lstSprite.ContainsKey(key)==false)return;
		
		GameObject spr=(GameObject)lstSprite[key];
		// z stays at 1, so only the on-screen size changes, around the quad's pivot.
		spr.transform.localScale=new Vector3(scaleX,scaleY,1.0f);
	}
	
	/// <summary>
	/// Expects a quad created with isPop true, since only that one has the UIpopScript used below.
	/// </summary>
	public void popOutUI(string key,float delay){
		if(lstSprite.Contains(key)==false)return;
		GameObject spr=(GameObject)lstSprite[key];
		// Unity's overloaded null check is also true for an object that was already destroyed.
		if(spr==null)return;
		spr.GetComponent<UIpopScript>().PopOut();
		spr.GetComponent<UIpopScript>().delay=delay;
		lstSprite.Remove(key);
	}

	/// <summary>
	/// Adds a single full-screen quad with the blk material under the fixed key "reserved_shadow".
	/// A second call does nothing, and an addUI using that key would also block it.
	/// </summary>
	public void addShadow(int Depth){
		if(lstSprite.Contains("reserved_shadow")==true)return;
		GameObject sprite = new GameObject("ui");
        sprite.tag="ui";
		MeshFilter spriteMeshFilter = sprite.AddComponent<MeshFilter>();
        MeshRenderer spriteRenderer = sprite.AddComponent<MeshRenderer >();
        spriteRenderer.material=blk;
        spriteMeshFilter.mesh = new Mesh();
        Mesh spriteMesh = spriteMeshFilter.sharedMesh;
        spriteMesh.name = "ui";
		// The quad is widthScale by heightScale units, exactly the 720x1280 reference area, with
		// the whole blk texture mapped across it through UVs from 0 to 1.
		spriteMesh.vertices=new Vector3[]{
                new Vector3(0,0,0		),
                new Vector3(widthScale,0,0		),
                new Vector3(widthScale,heightScale,0.0f		),
                new Vector3(0,heightScale,0.0f		)};
        spriteMesh.triangles = new int[] {0, 1, 2, 2, 3, 0};
        spriteMesh.uv=new Vector2[]{
			new Vector2(0,0),
			new Vector2(1,0),
			new Vector2(1,1),
			new Vector2(0,1)
		};
        spriteMesh.RecalculateNormals();
        spriteMesh.RecalculateBounds();
		
        // PosX is -6.4 and PosY is -10 (y is not negated here), which puts the bottom-left corner
        // at (-6.4, -110). The quad therefore spans x from -6.4 to 6.4 and y from -110 to -90.
        float PosX=((0-(widthScreen*0.5f))/widthScreen)*widthScale;
        float PosY=((0-(heightScreen*0.5f))/heightScreen)*heightScale;
		sprite.transform.position=new Vector3(PosX,uiCamY+(PosY),Depth);
		sprite.AddComponent<UIpartsScript>();
		// The shadow is fixed on both axes, with targets at the origin.
		sprite.GetComponent<UIpartsScript>().x=0;
		sprite.GetComponent<UIpartsScript>().y=0;
		sprite.GetComponent<UIpartsScript>().lockX=true;
		sprite.GetComponent<UIpartsScript>().lockY=true;
		sprite.GetComponent<UIpartsScript>().init();
		lstSprite.Add("reserved_shadow",sprite);
		spriteMesh.Optimize();
	}
	
	public void deleteShadow(){
		if(lstSprite.ContainsKey("reserved_shadow")==false)return;
		Destroy((GameObject)lstSprite["reserved_shadow"]);
		lstSprite.Remove("reserved_shadow");
	}
	
	/// <summary>
	/// Changes only z, so the shadow can be moved in front of or behind other quads without
	/// shifting it on screen.
	/// </summary>
	public void moveShadow(int depth){
		if(lstSprite.ContainsKey("reserved_shadow")==false)return;
		GameObject spr=(GameObject)lstSprite["reserved_shadow"];
		spr.transform.position=new Vector3(spr.transform.position.x,spr.transform.position.y,depth);
	}
	
	/// <summary>
	/// Clones the text prefab at reference pixel (x, y), with y measured from the top as in addUI.
	/// A key already present makes Hashtable.Add throw.
	/// </summary>
	public void addText(string txt,float x,float y,float depth,float scale,string key){
		float PosX=((x-(widthScreen*0.5f))/widthScreen)*widthScale;
		float PosY=((y-(heightScreen*0.5f))/heightScreen)*-heightScale;
	
		GameObject sd=(GameObject)Object.Instantiate(text,new Vector3(PosX,uiCamY+(PosY),depth), Quaternion.identity);
		// Scale is halved, so a caller's 2 gives a uniform localScale of 1.
		scale*=0.5f;
		sd.transform.localScale=new Vector3(scale,scale,scale);
		sd.GetComponent<TextMesh>().text=txt;
		lstText.Add(key,sd);
	}
	
	/// <summary>
	/// Destroys the label and forgets its key; an unknown key does nothing.
	/// </summary>
	public void deleteText(string key){
		if(lstText.Contains(key)==false)return;
		Destroy((GameObject)lstText[key]);
		
		lstText.Remove(key);
	}
	
	/// <summary>
	/// Destroys objects tagged "text", so addText clones are removed only if the prefab carries
	/// that tag. All keys are then dropped by replacing the table.
	/// </summary>
	public void clearText(){
		GameObject[] tempBack_array = GameObject.FindGameObjectsWithTag("text");
		for (int i = 0; i < tempBack_array.Length; i++) {
			Destroy(tempBack_array[i]);
		}
		lstText=new Hashtable();
	}
	
	/// <summary>
	/// Changes the string of an existing label; an unknown key does nothing.
	/// </summary>
	public void setText(string key,string txt){
		if(lstText.Contains(key)==false)return;
		
		GameObject txts=(GameObject)lstText[key];
		txts.GetComponent<TextMesh>().text=txt;
	}

}
