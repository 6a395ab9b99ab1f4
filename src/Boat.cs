/*
 * Moves a boat along a route of tagged scene points, carrying a coin or bux pickup that the player
 * collects by touch. CheckPoints fills a static, sibling-ordered point array shared by every boat,
 * and Respawn places the boat on a point and aims it at the next. Update steers and advances the
 * boat each frame, moves on to the next point on arrival and respawns after the last one.
 * SpawnCoin attaches at most one pickup at a time, and HandleTouch pays it out, destroys it and
 * clears the field so a new one can spawn.
 */
using UnityEngine;
using System.Linq;

public class Boat : MonoBehaviour {

	private float				speed = 1.0f;
	private float				curSpeed = 1.0f;
	
	public static GameObject[]	turnPoints;
	public int					lastTurnPoint = 0;
	
	private GameObject			coin;
	
	private static UnityEngine.Object		coinFab;
	private static UnityEngine.Object		buxFab;

	/// <summary>
	/// Each frame spawns a pickup when RXRandom.Int() is a multiple of this value.
	/// </summary>
	private int					baseCoinChance = 3600; // 18 * 60 * 60
	public BoxCollider box;
	
	[HideInInspector()]
	private Vector3				dist;
	
	public bool HasCoin(){
		return coin != null;
	}
	
	public static void CheckPoints(){
		// The array is static, so only the first caller searches the scene; later boats reuse it.
		if(turnPoints == null || turnPoints.Length == 0) {
			turnPoints = GameObject.FindGameObjectsWithTag("boatpoint");
            // Route order follows the points' order in the hierarchy, not the order
            // FindGameObjectsWithTag returns.
            turnPoints = (from item in turnPoints orderby item.transform.GetSiblingIndex() select item).ToArray();

			for(int p = 0; p < turnPoints.Length; p++){

				Debug.Log("boatpoint " + p.ToString() + ": " + turnPoints[p].name);

			}
		}
	}
	
	void Awake(){
		CheckPoints();

		box = gameObject.GetComponentInChildren<BoxCollider>();
		//expand box, don't need to be super exact
		box.size = new Vector3(box.size.x * 3f, box.size.y * 3f, box.size.z * 3f);
		gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);

		Quaternion q = new Quaternion();
		q.SetLookRotation(Vector3.back, Vector3.up);
		// Turns the collider child to face backwards relative to the boat.
		box.gameObject.transform.localRotation = q;
	}
	
	public void SetSpeed(float s){
		speed = s;
		curSpeed = speed;
	}

	public void Respawn(GameObject usePoint = null){
		Debug.Log("Respawn Boat: usePoint=" + usePoint);

		CheckPoints();

		int startPoint = RXRandom.Range(0, turnPoints.Length-2);
		int homePoint = startPoint + 1;

		if(usePoint != null){
			// If usePoint appears more than once the last match wins, and the boat heads for the
			// point after it.
			for(int t = 0; t < turnPoints.Length; t++){
				if(turnPoints[t] == usePoint){
					startPoint = t;
					homePoint = t + 1;
				}
			}
		}


		// Without usePoint the boat starts at point 0 heading to point 1, so lastTurnPoint is
		// reset to 0.
		GameObject startObj = usePoint != null ? turnPoints[startPoint] : turnPoints[0];
		GameObject homeObj = usePoint != null ? turnPoints[homePoint] : turnPoints[1];

		Vector3 startLoc = startObj.transform.position;

		lastTurnPoint = usePoint != null ? startPoint : 0;
		
		gameObject.transform.position = new Vector3(startLoc.x, startLoc.y, startLoc.z);

		Debug.Log("Spawned at: " + startObj.name);

		gameObject.transform.rotation = Quaternion.identity;

		Debug.Log("Heading: " + homeObj.name);

		gameObject.transform.LookAt(homeObj.transform);

		// Keeps any pickup already aboard, since SpawnCoin returns early when one is attached.
		SpawnCoin();
	}

	void Update () {

		if(Application.isEditor && coin != null){
			coin.SetActive(!City.instance.IsBokeh());
		}

		float dt = Time.deltaTime;
		// Caps the step at one fifteenth of a second so a long frame can't carry the boat far past
		// a turn point.
		if(dt > 0.066666666666666666666666666666666f)
			dt = 0.066666666666666666666666666666666f;

		bool turning = false;
		
		Vector3 target = turnPoints[(lastTurnPoint + 1) % turnPoints.Length].transform.position - gameObject.transform.position;
		
		// Turns at most 0.1 radians per second toward the next point, so the boat arcs through
		// corners instead of snapping.
		float step = (0.1f) * Time.deltaTime;
		Vector3 newDir = Vector3.RotateTowards(gameObject.transform.forward, target, step, 0.0F);
		gameObject.transform.rotation = Quaternion.LookRotation(newDir);

		if(!turning && curSpeed < speed){
			curSpeed += Time.deltaTime;
			if(curSpeed > speed) curSpeed = speed;
		}
		
		// Forward speed is 0.25 × 30 = 7.5 units per second of clamped time; for example, a 0.1 s
		// frame counts as 0.0667 s and moves the boat 0.5 units.
		gameObject.transform.Translate(0, 0, 0.25f * dt * 30f);

		if(coin != null) {
			coin.transform.Rotate(Vector3.up, dt * 120f);
		}

		dist = gameObject.transform.position - turnPoints[lastTurnPoint + 1].transform.position;
		// Arrival means within 5 units on both x and z, ignoring height; BoatPoint's gizmo draws
		// the same radius.
		if(Mathf.Abs(dist.x) <= 5f && Mathf.Abs(dist.z) <= 5f) {

			//Reached destination!
			if(lastTurnPoint + 1 == turnPoints.Length - 1){
				Respawn();
			}
			else {
				lastTurnPoint++;
			}

		}

		if(RXRandom.Int() % baseCoinChance == 0){
			SpawnCoin();
		}

	}

	public void SpawnCoin(){
		if(coin != null) return;

		if(coinFab == null) {
			coinFab = Resources.Load("Prefabs/coin");
		}
		if(buxFab == null) {
			buxFab = Resources.Load("Prefabs/bux");
		}
		
		// One pickup in ten is bux, when RXRandom.Int() % 10 is zero.
		bool isBux = (RXRandom.Int() % 10) == 0;
		coin = Instantiate(isBux ? buxFab : coinFab) as GameObject;
		coin.transform.SetParent(gameObject.transform, false);
		// Sits a quarter of the enlarged collider's height above the boat's origin.
		coin.transform.localPosition = new Vector3(0f,box.size.y / 4f, 0f);

		foreach(Transform t in coin.GetComponentsInChildren<Transform>(true)){
			// Every child, including inactive ones, goes on the MoneyShot layer.
			t.gameObject.layer = LayerMask.NameToLayer("MoneyShot");
		}

		// Large pickups occur one time in (10 - EpicLBC); EpicLBC 2 gives one in 8. HandleTouch
		// recognises them by a scale above 1.
		if(RXRandom.Int() % (10 - (int)UpgradeDefs.GetVar(UpgradeVar.EpicLBC)) == 0){
			coin.transform.localScale = Vector3.one * 2f;
		}

	}

	public void HandleTouch(){
		Debug.Log(this.gameObject.name + ": HandleTouch!");
		if(coin != null){
			// Instantiated clones keep the prefab name plus "(Clone)", so bux pickups contain
			// "bux".
			bool isBux = coin.name.Contains("bux");

			string soundName = isBux? "Bux" : "CoinSmall";

			// For example, earnRate 4 and BoatGiftMult 0.5 give 15 × 4 × 1.5 = 90 coins, and a
			// large coin pays 900; bux pay a flat 10, or 100 when large.
			double waterCoin = 15 * Player.earnRate *  ( 1.0 + UpgradeDefs.GetVar(UpgradeVar.BoatGiftMult)  );

			if(isBux) waterCoin = 10;

			if(coin.transform.localScale.x > 1f){
				soundName = isBux? "bux" : "CoinLarge";
				waterCoin *= 10;
			}

			Hud.FloatText("<sprite="+ (isBux? "2" : "1") +">"+ Hud.PreSufStr(waterCoin) + Hud.NumSuffix(waterCoin, false), gameObject.transform.position  );

			Destroy(coin);
			coin = null;

			// Bux also feed Player.pig; coins also count toward City.totalEarn.
			if(isBux) {
				Player.bux += waterCoin;
				Player.pig += waterCoin;
			}
			else {
				Player.coins += waterCoin;
				City.totalEarn += waterCoin;
			}

			if(MissionDefs.CurMissionType() == MissionType.BoatBonusesCollected){
				MissionDefs.AddProgress(1);
			}
			
			NBSoundManager.PlaySound(soundName);
		}
		else {
			// Touching a boat with no pickup only plays the ship sound.
			NBSoundManager.PlaySound("ship");
		}
	}
}
