/*
 * Holds game-wide state in public static fields that other code reads directly. Awake fills a
 * per-level table of star time thresholds. Start then loads saved preferences, writing defaults
 * for any missing keys. Only when the countPrefs flag is absent, Start also rebuilds the star and
 * widget totals from saved best times and collectible values, using that table, so the table must
 * be filled before Start runs. Update only reacts to the recenter and timewarp buttons while
 * prefsOculusMode is on.
 */
using UnityEngine;

public class theOracle : MonoBehaviour
{
	public static bool terrainDone = true;
	public static bool padHopperMode = true;
	public static int currentLevelID;
	public static string currentLevelName;
	public static bool prefsAutoPilot;
	public static bool prefsOculusMode;
	public static bool prefsMusicPaused;
	public static int fov = 65;
	/// <summary>
	/// Rows are level numbers; columns 2 and 3 hold best-time thresholds, column 3 being the
	/// stricter one, while columns 0 and 1 stay zero.
	/// </summary>
	public static int[,] starValues;
	public static int totalStars;
	public static int totalStarsHard;
	public static int totalWidgets;
	public static SpawnPool herderMotherPool = new SpawnPool();
		
		
	public virtual void Awake()
	{		
		// Keeps this object alive across scene loads so its Update keeps running in every scene.
		DontDestroyOnLoad(transform.gameObject);
		
		// Rows 0-49 exist, but only rows 2-46 get values; the others stay zero.
		starValues = new int[50,4];
		
		starValues[46,2] = 120;
		starValues[46,3] = 40;
	
		starValues[2,2] = 50;
		starValues[2,3] = 30;
		
		starValues[3,2] = 80;
		starValues[3,3] = 50;
		
		starValues[4,2] = 90;
		starValues[4,3] = 70;
		
		starValues[5,2] = 99;
		starValues[5,3] = 74;
		
		starValues[6,2] = 123;
		starValues[6,3] = 93;
		
		starValues[7,2] = 83;
		starValues[7,3] = 58;
		
		starValues[8,2] = 215;
		starValues[8,3] = 160;
		
		starValues[9,2] = 126;
		starValues[9,3] = 106;
		
		starValues[10,2] = 65;
		starValues[10,3] = 41;
		
		starValues[11,2] = 140;
		starValues[11,3] = 125;
		
		starValues[12,2] = 130;
		starValues[12,3] = 100;
		
		starValues[13,2] = 150;
		starValues[13,3] = 127;
		
		starValues[14,2] = 130;
		starValues[14,3] = 90;

		starValues[15,2] = 155;
		starValues[15,3] = 125;
		
		starValues[16,2] = 70;
		starValues[16,3] = 51;
		
		starValues[17,2] = 145;
		starValues[17,3] = 113;
		
		starValues[18,2] = 90;
		starValues[18,3] = 60;
		
		starValues[19,2] = 120;
		starValues[19,3] = 95;
		
		starValues[20,2] = 68;
		starValues[20,3] = 48;
		
		starValues[21,2] = 240;
		starValues[21,3] = 194;
		
		starValues[22,2] = 70;
		starValues[22,3] = 46;
		
		starValues[23,2] = 150;
		starValues[23,3] = 110;
		
		starValues[24,2] = 220;
		starValues[24,3] = 190;
		
		starValues[25,2] = 70;
		starValues[25,3] = 49;
	
		starValues[26,2] = 56;
		starValues[26,3] = 42;
		
		starValues[27,2] = 50;
		starValues[27,3] = 37;
		
		starValues[28,2] = 106;
		starValues[28,3] = 86;
		
		starValues[29,2] = 70;
		starValues[29,3] = 51;
		
		starValues[30,2] = 135;
		starValues[30,3] = 110;
		
		starValues[31,2] = 180;
		starValues[31,3] = 150;
		
		starValues[32,2] = 188;
		starValues[32,3] = 158;
		
		starValues[33,2] = 95;
		starValues[33,3] = 72;
		
		starValues[34,2] = 140;
		starValues[34,3] = 120;
		
		starValues[35,2] = 50;
		starValues[35,3] = 32;
		
		starValues[36,2] = 115;
		starValues[36,3] = 90;
		
		starValues[37,2] = 157;
		starValues[37,3] = 137;
		
		starValues[38,2] = 92;
		starValues[38,3] = 72;
		
		starValues[39,2] = 120;
		starValues[39,3] = 92;
		
		starValues[40,2] = 140;
		starValues[40,3] = 110;
		
		starValues[41,2] = 75;
		starValues[41,3] = 52;
		
		starValues[42,2] = 96;
		starValues[42,3] = 71;
		
		starValues[43,2] = 60;
		starValues[43,3] = 45;
		
		starValues[44,2] = 230;
		starValues[44,3] = 193;
		
		starValues[45,2] = 195;
		starValues[45,3] = 155;
	}
		
		
	public virtual void Start()
	{
		// Values other than 0 or 1 leave prefsOculusMode at its previous value.
		if(PlayerPrefs.HasKey("oculusMode")){
			if(PlayerPrefs.GetInt("oculusMode") == 1) prefsOculusMode = true;
			if(PlayerPrefs.GetInt("oculusMode") == 0) prefsOculusMode = false;
		}else{
			PlayerPrefs.SetInt("oculusMode",0);
			prefsOculusMode = false;
		}
		
		// Any stored value other than 1 reads as false; a first run defaults to true.
		if(PlayerPrefs.HasKey("autoPilot")){
			if(PlayerPrefs.GetInt("autoPilot") == 1) prefsAutoPilot = true;
			else prefsAutoPilot = false;
		}else{
			PlayerPrefs.SetInt("autoPilot",1);
			prefsAutoPilot = true;
		}
		
		if(PlayerPrefs.HasKey("musicPaused")){
			if(PlayerPrefs.GetInt("musicPaused") == 1) prefsMusicPaused = true;
			else prefsMusicPaused = false;
		}else{
			PlayerPrefs.SetInt("musicPaused",0);
			prefsMusicPaused = false;
		}
			
		
		if(PlayerPrefs.HasKey("totalStars")) totalStars = PlayerPrefs.GetInt("totalStars");
		else{
			totalStars = 0;
			PlayerPrefs.SetInt("totalStars",0);
		}
		
		if(PlayerPrefs.HasKey("totalStarsHard")) totalStarsHard = PlayerPrefs.GetInt("totalStarsHard");
		else{
			totalStarsHard = 0;
			PlayerPrefs.SetInt("totalStarsHard",0);
		}
		
		if(PlayerPrefs.HasKey("totalWidgets")) totalWidgets = PlayerPrefs.GetInt("totalWidgets");
		else{
			totalWidgets = 0;
			PlayerPrefs.SetInt("totalWidgets",0);
		}
		
		// The recount runs once per saved profile, because the flag set at its end makes later
		// launches use the stored totals.
		if(!PlayerPrefs.HasKey("countPrefs")){

			int normalStar = 0;
			int hardStar = 0;
			int coinNum = 0;
			
			string timeVarN = null;
			string timeVarH = null;
			string coin1, coin2, coin3;
			float aTime;
		
			// Covers levels 2 through 46, matching the filled rows of starValues.
			for (var i = 2; i < 47; ++i) {
				timeVarN = "level-"+i+"Normal-BestTime";
				timeVarH = "level-"+i+"Hard-BestTime";
				
				// Levels 26 and above read their times under an RR prefix, while their collectible
				// keys keep the plain form.
				if(i > 25){
					timeVarN = "RRlevel-"+i+"Normal-BestTime";
					timeVarH = "RRlevel-"+i+"Hard-BestTime";
				}
				
				coin1 = "collect1-level"+i;
				coin2 = "collect2-level"+i;
				coin3 = "collect3-level"+i;
				
				
				// GetFloat returns 0 for a missing key, so only a saved time above zero counts as
				// a finished level.
				aTime = PlayerPrefs.GetFloat(timeVarN);
				// For level 2 (thresholds 50 and 30), a time of 28 earns 3 stars, 40 earns 2 and
				// 60 earns 1.
				if(aTime > 0){
					if(aTime <= starValues[i,3]) normalStar +=1;
					if(aTime <= starValues[i,2]) normalStar +=1;
					normalStar += 1;
				}
		
				aTime = PlayerPrefs.GetFloat(timeVarH);
				// Hard mode gives at most one star per level, with no time threshold.
				if(aTime > 0) hardStar +=1;
				
				// Missing keys add 0; stored values are summed as they are.
				coinNum += PlayerPrefs.GetInt(coin1)+PlayerPrefs.GetInt(coin2)+PlayerPrefs.GetInt(coin3);
				
			}
			
			// Replaces the totals that were loaded from prefs above.
			totalStars = normalStar;
			totalStarsHard = hardStar;
			totalWidgets = coinNum;
			PlayerPrefs.SetInt("totalStars", normalStar);
			PlayerPrefs.SetInt("totalStarsHard", hardStar);
			PlayerPrefs.SetInt("totalWidgets", coinNum);
			PlayerPrefs.SetInt("countPrefs", 1);
		}
	}
	
	
	public virtual void Update()
	{
		if(prefsOculusMode){
			// Mouse button 2 is the middle button.
			if(Input.GetButtonDown("xbox select") || Input.GetMouseButtonDown(2)){
				OVRManager.display.RecenterPose();
			}
			if(Input.GetButtonDown("timewarp")){
				// Each press flips timeWarp.
				OVRManager.instance.timeWarp = !OVRManager.instance.timeWarp;
			}
		}				
	}
}
