/*
 * Drives a car along a network of turn-point objects and lets it carry a coin or bux pickup that
 * pays out when tapped. The turn points and a route cache are static and shared by every car. The
 * cache maps a departure point and heading to the next point, so each route is raycast only once.
 * Each frame the car finds its next point and snaps to it on arrival. It takes that point's
 * heading and pitch, eases its speed back to base, moves along -forward and may spawn a pickup.
 * SpawnCoin enlarges the collider and HandleTouch collects the pickup and shrinks the collider
 * again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelvaFen;
using PelbeLix;
using UnityEngine.UI;

public class Car : MonoBehaviour {
	
	public static GameObject[] turnPoints;
	public GameObject lastTurnPoint, nextTurnPoint;
	private GameObject coin;
	private float baseSpeed = .4f;
	private int baseCoinChance = 900;
	public float speed = .4f;

	static UnityEngine.Object coinFab,buxFab;
	public BoxCollider box;
	Vector3 normBoxSize,coinBoxSize;

	public static Dictionary<string,GameObject> nextPointCache;

	public bool HasCoin() {
		return coin != null;
	}
	/// <summary>
	/// Searches only while no points are known, and resets the cache at the same time so it can
	/// only refer to the current set of points.
	/// </summary>
	public static void CheckPoints() {
		if ((turnPoints == null) || (turnPoints.Length==0)) {
			turnPoints = GameObject.FindGameObjectsWithTag ("carpoint");
			nextPointCache = new Dictionary<string, GameObject> ();
		}
	}

	void Start () {
		CheckPoints ();

		box = gameObject.GetComponentInChildren<BoxCollider> ();
		box.isTrigger = false;
		// The coin-sized box is the original size scaled by (6,18,6). The normal size then becomes
		// zero, so the collider only has extent while a pickup is present.
		normBoxSize =  new Vector3 (box.size.x*2,box.size.y*6,box.size.z*2);
		coinBoxSize = normBoxSize*3;
		normBoxSize = new Vector3 (0f,0f,0f);
		box.size = normBoxSize;


		// A new car starts with a pickup when the random value is a multiple of nine.
		if (RXRandom.Int() % 9 == 0)
			SpawnCoin ();
	}

	public void CastNextTurnPoint() {

		// The key is the point name without its "carpoint" prefix followed by the forward
		// components truncated to ints. Point "carpoint12" heading (0,0,-1) gives "1200-1".
		// Diagonal components under 1 truncate to 0.
		string ckey = (lastTurnPoint.name.Replace ("carpoint", string.Empty)) + (int)gameObject.transform.forward.x + (int)gameObject.transform.forward.y + (int)gameObject.transform.forward.z;
		if (nextPointCache.ContainsKey (ckey)) {
			nextTurnPoint = nextPointCache [ckey];
			return;
		}

		// Cars move along -forward, so the ray is cast backwards. The nearest CarPoint within 1500
		// units, other than the one just left, becomes the target.
		Ray ray = new Ray(gameObject.transform.position,-gameObject.transform.forward);
		RaycastHit[] rayHits = Physics.RaycastAll(ray, 1500);
		float closestDist = Mathf.Infinity;
		for (int i = 0; i < rayHits.Length; i++) {
			RaycastHit rayHit = rayHits [i];
			if ((rayHit.collider.gameObject != lastTurnPoint) && (rayHit.collider.gameObject.GetComponent<CarPoint> () != null) && rayHit.distance < closestDist) {
				nextTurnPoint = rayHit.collider.gameObject;
				closestDist = rayHit.distance;
			}
		}

		nextPointCache [ckey] = nextTurnPoint;

	}

	void Update () {

		if (nextTurnPoint == null) {
			CastNextTurnPoint ();
		}


		if (Application.isEditor) if (coin != null) coin.SetActive(!City.instance.IsBokeh ());  



		float delta = Time.deltaTime;
		// At the cap, one step at base speed is 0.4 × 0.0667 × 30 ≈ 0.8 units. That is less than
		// the 1-unit-wide arrival window, so a slow frame cannot skip a point.
		if (delta>0.0666666f) delta=0.0666666f; // cap at 15 fps


		// TEST FOR ARRIVAL TO NEXT POINT
		if (nextTurnPoint != null) {
			GameObject tp = nextTurnPoint;
			Vector3 posDelta = gameObject.transform.position - tp.transform.position;
			// Arrival is checked on x and z only, so height differences on pitched stretches don't
			// block it.
			if ((Mathf.Abs (posDelta.x) <= 0.5f) && (Mathf.Abs (posDelta.z) <= 0.5f) && (tp != lastTurnPoint)) {
				// HARD NUDGE
				gameObject.transform.position = tp.transform.position;
				lastTurnPoint = tp;
				nextTurnPoint = null;
				CarPoint cp = tp.GetComponent<CarPoint> ();
				CarPoint.Direction turn = cp.GetTurn ();
				Quaternion cq = new Quaternion ();
				// Each look vector is the opposite of the travel direction because the car drives
				// along -forward. For example, West faces +x and the car moves toward -x.
				switch (turn) {
				case CarPoint.Direction.West:
					cq.SetLookRotation (Vector3.right, Vector3.up);
					break;
				case CarPoint.Direction.South:
					cq.SetLookRotation (Vector3.forward, Vector3.up);
					break;
				case CarPoint.Direction.East:
					cq.SetLookRotation (Vector3.left, Vector3.up);
					break;
				case CarPoint.Direction.North:
					cq.SetLookRotation (Vector3.back, Vector3.up);
					break;
				}
				gameObject.transform.rotation = cq;
				if (cp.pitch != 0f) {
					gameObject.transform.Rotate (Vector3.right, cp.pitch);
				}
			}
		}


		// LERP SPEED
		if (speed < baseSpeed) {
			// Speed recovers at 0.5 per second up to base, so climbing from 0 to 0.4 takes 0.8
			// seconds.
			speed += .5f * delta;
		} 
		if (speed > baseSpeed) {
			speed = baseSpeed;
		}



		if (nextTurnPoint != null) {
			gameObject.transform.Translate (0f, 0f, -speed * delta * 30);
		}

		// COIN TOSS
		if (coin != null) {
			coin.transform.Rotate (Vector3.up, delta * 120);
		}
		// The per-frame spawn chance is 1 in (cityLvl × 900 − upgrade × 60). City level 2 with no
		// upgrade gives 1 in 1800, and higher upgrade values shrink the divisor.
		if (RXRandom.Int () % ((Player.cityLvl*baseCoinChance)-(int)(UpgradeDefs.GetVar(UpgradeVar.EpicCarCoinRate)*60)) == 0) {
			SpawnCoin ();
		}
	}


	public void SpawnCoin() {
		
		if (coin!=null) return;

		if (coinFab==null) {
			coinFab = Resources.Load("Prefabs/coin");
		}
		if (buxFab==null) {
			buxFab = Resources.Load("Prefabs/bux");
		}

		// Spawns a bux instead of a coin when the random value plus one is a multiple of ten.
		bool spawnBux = ((RXRandom.Int () + 1) % 10) == 0;
		coin = Instantiate(spawnBux ? buxFab : coinFab) as GameObject;
		coin.transform.SetParent (gameObject.transform, false);
		coin.transform.localPosition = new Vector3 (0f, 6f, 0f);

		box.size = coinBoxSize;

		foreach (Transform t in coin.GetComponentsInChildren<Transform>(true)) {
			t.gameObject.layer = LayerMask.NameToLayer("MoneyShot");
		}

		// Makes the pickup double-sized with a chance of 1 in (10 − upgrade). Later code treats
		// any scale above 1 as a large pickup.
		if (RXRandom.Int() % (10 - (int)UpgradeDefs.GetVar(UpgradeVar.EpicLCC)) == 0) {
			coin.transform.localScale = Vector3.one*2;
		}


	}
		
	public void HandleTouch() {
		Debug.Log (gameObject.name + ": HandleTouch!");

		if (coin != null) {
			// The type is read from the instance name, which Instantiate derives from the prefab
			// name.
			bool coinIsBux = coin.name.Contains ("bux");
			string coinSnd = coinIsBux ? "Bux" : "CoinSmall";
			// With earnRate 20 and a multiplier of 0.5, a coin pays 15 and a large coin pays 150.
			// A bux always pays 1, or 10 when large.
			double earnAmt = 0.5 * Player.earnRate * (1+UpgradeDefs.GetVar(UpgradeVar.CarGiftMult));
			if (coinIsBux) {earnAmt = 1;}

			if (coin.transform.localScale.x > 1) {
				coinSnd = coinIsBux ? "bux" :  "CoinLarge";
				earnAmt *= 10;
			}
			Hud.FloatText ("<sprite="+(coinIsBux?"2":"1")+">"+Hud.PreSufStr(earnAmt)+Hud.NumSuffix(earnAmt,false), gameObject.transform.position);
			GameObject.Destroy (coin);
			coin = null;
			box.size = normBoxSize;

			if (coinIsBux) {
				// Bux also adds to the pig total; coins add to the city's total earnings.
				Player.bux+=earnAmt;
				Player.pig+=earnAmt;
			} else {
				Player.coins += earnAmt;
				City.totalEarn += earnAmt;
			}

			NBSoundManager.PlaySound (coinSnd);
			if (MissionDefs.CurMissionType () == MissionType.CarBonusesCollected) {
				MissionDefs.AddProgress (1);
			}
		} else {
			NBSoundManager.PlaySound ("Horn");
		}


	}


	void OnDrawGizmos() {
		// Draws the travel ray that CastNextTurnPoint casts.
		Gizmos.color = Color.yellow;
		Gizmos.DrawRay (gameObject.transform.position,-gameObject.transform.forward*1024f); 
	}

}
