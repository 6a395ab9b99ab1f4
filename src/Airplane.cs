using UnityEngine;

/// <summary>
/// A plane that crosses the city's scroll box in a straight line at a fixed altitude, near where
/// the camera looks, and starts again from an edge once past the box; like a boat it may carry a
/// coin or bux to tap.
/// </summary>
public class Airplane : MonoBehaviour {

	private float speed = 1f;
	private static float altitude = 60;
	private GameObject coin;
	private static UnityEngine.Object coinFab, buxFab;
	// About one spawn a minute at 60 fps.
	private int baseCoinChance = 3600;
	public BoxCollider box;

	public bool HasCoin() {
		return coin != null;
	}

	void Awake() {
		// A bigger collider makes taps easy to land.
		box = gameObject.GetComponentInChildren<BoxCollider>();
		box.size = box.size * 3f;
	}

	public void SetSpeed(float s) {
		speed = s;
	}

	// Starts on a random edge of the scroll box, heading across it over the view.
	public void Respawn() {
		Vector3 mn = City.instance.minScroll, mx = City.instance.maxScroll, at = TouchCamera.LookingAtXZ();
		int side = RXRandom.Range(0, 4);
		Vector3 dir = side == 0 ? Vector3.right : side == 1 ? Vector3.left : side == 2 ? Vector3.forward : Vector3.back;
		Vector3 p = new Vector3(Mathf.Clamp(at.x + RXRandom.Range(-40f, 40f), mn.x, mx.x), altitude,
			Mathf.Clamp(at.z + RXRandom.Range(-40f, 40f), mn.z, mx.z));
		if (dir.x > 0) p.x = mn.x;
		else if (dir.x < 0) p.x = mx.x;
		else if (dir.z > 0) p.z = mn.z;
		else p.z = mx.z;
		gameObject.transform.position = p;
		gameObject.transform.rotation = Quaternion.LookRotation(dir);
		SpawnCoin();
	}

	void Update() {
		// Capped at 15 fps steps, as cars and boats are.
		float dt = Mathf.Min(Time.deltaTime, 0.0666666f);
		gameObject.transform.position += gameObject.transform.forward * speed * dt * 30f;

		if (coin != null) {
			coin.transform.Rotate(Vector3.up, dt * 120f);
		}

		Vector3 p = gameObject.transform.position, mn = City.instance.minScroll, mx = City.instance.maxScroll;
		if (p.x < mn.x - 1 || p.x > mx.x + 1 || p.z < mn.z - 1 || p.z > mx.z + 1) {
			Respawn();
		}

		if (RXRandom.Int() % baseCoinChance == 0) {
			SpawnCoin();
		}
	}

	public void SpawnCoin() {
		if (coin != null) return;

		if (coinFab == null) {
			coinFab = Resources.Load("Prefabs/coin");
		}
		if (buxFab == null) {
			buxFab = Resources.Load("Prefabs/bux");
		}

		// About one in ten is bux.
		bool isBux = (RXRandom.Int() % 10) == 0;
		coin = Instantiate(isBux ? buxFab : coinFab) as GameObject;
		coin.transform.SetParent(gameObject.transform, false);
		coin.transform.localPosition = new Vector3(0f, 6f, 0f);

		foreach (Transform t in coin.GetComponentsInChildren<Transform>(true)) {
			t.gameObject.layer = LayerMask.NameToLayer("MoneyShot");
		}

		// Large pickups: 1 in (10 - EpicLPC).
		if (RXRandom.Int() % (10 - (int)UpgradeDefs.GetVar(UpgradeVar.EpicLPC)) == 0) {
			coin.transform.localScale = Vector3.one * 2f;
		}
	}

	public void HandleTouch() {
		Debug.Log(gameObject.name + ": HandleTouch!");
		if (coin != null) {
			bool isBux = coin.name.Contains("bux");
			string soundName = isBux ? "Bux" : "CoinSmall";

			// 15 seconds of earnings scaled by the upgrade, or 10 bux; a large pickup pays ten times.
			double amt = isBux ? 10 : 15 * Player.earnRate * (1.0 + UpgradeDefs.GetVar(UpgradeVar.PlaneGiftMult));
			if (coin.transform.localScale.x > 1f) {
				soundName = isBux ? "bux" : "CoinLarge";
				amt *= 10;
			}

			Hud.FloatText("<sprite=" + (isBux ? "2" : "1") + ">" + Hud.PreSufStr(amt) + Hud.NumSuffix(amt, false), gameObject.transform.position);

			Destroy(coin);
			coin = null;

			if (isBux) {
				Player.bux += amt;
				Player.pig += amt;
			} else {
				Player.coins += amt;
				City.totalEarn += amt;
			}

			NBSoundManager.PlaySound(soundName);
		} else {
			NBSoundManager.PlaySound("airport");
		}
	}
}
