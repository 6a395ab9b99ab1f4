using System.Reflection;
using UnityEngine;

/// <summary>
/// Stand-in cities (the scenes are not written): one small city per Prefabs/cityN, laid out in
/// view of the city's start camera (City.startCameraPos/Zoom), served through Resources.AddPrefab.
/// </summary>
public static class CityBuilder {

	static readonly ZoneType[] specials = { ZoneType.Power, ZoneType.Bank, ZoneType.Cityhall, ZoneType.Parking, ZoneType.Airport, ZoneType.Port };
	static readonly ZoneType[] zones = { ZoneType.Residential, ZoneType.Business, ZoneType.Service };
	static Mesh lotMesh;

	public static void RegisterCities() {
		BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Static;
		Vector3[] camPos = (Vector3[])typeof(City).GetField("startCameraPos", bf).GetValue(null);
		float[] zoom = (float[])typeof(City).GetField("startCameraZoom", bf).GetValue(null);
		for (int n = 1; n <= City.cityNames.Length; n++) {
			Resources.AddPrefab("Prefabs/city" + n, MakeCity(n, camPos[n - 1], zoom[n - 1]));
		}
	}

	// Lot cells in screen-aligned ground units (a across, u up the screen) at zoom 130, bottom row
	// first; odd rows are offset so that no lot hides another one from the camera.
	static Vector2[] Cells() {
		Vector2[] c = new Vector2[20];
		int i = 0;
		for (int k = 0; k < 8; k++) {
			float u = -100 + 36 * k;
			float[] cols = k % 2 == 0 ? new float[] { -36, 0, 36 } : new float[] { -18, 18 };
			foreach (float a in cols) {
				c[i++] = new Vector2(a, u);
			}
		}
		return c;
	}

	static GameObject MakeCity(int n, Vector3 camPos, float zoom) {
		if (lotMesh == null) {
			lotMesh = ((GameObject)Resources.Load("Models/lot-res-32")).GetComponentInChildren<MeshFilter>().sharedMesh;
		}
		// The ground point the start camera looks at (rotation 30,45,0) and the layout scale.
		Vector3 fwd = Quaternion.Euler(30, 45, 0) * Vector3.forward;
		Vector3 c = camPos + fwd * (camPos.y / -fwd.y);
		c.y = 0;
		float f = zoom / 130f;
		System.Func<float, float, Vector3> at = (a, u) => c + new Vector3(a + u, 0, u - a) * (0.7071f * f);

		GameObject root = new GameObject("city" + n);
		root.SetActive(false);
		root.AddComponent<City>();

		Transform objs = Obj("Objects Root", root.transform, c, null).transform;
		Vector2[] cells = Cells();
		int small = 6 + n / 2, large = 2 + n / 4;
		// Special lots take the top cells, ordinary ones fill from the bottom.
		for (int s = 0; s < specials.Length; s++) {
			ZoneType z = specials[s];
			int size = (z == ZoneType.Bank || z == ZoneType.Cityhall || z == ZoneType.Parking) ? 32 : 128;
			Vector2 p = cells[cells.Length - 1 - s];
			MakeLot(objs, "lot-" + z.ToString().ToLower(), z, size, at(p.x, p.y), 28, 40);
		}
		for (int i = 0; i < small + large; i++) {
			bool big = i >= small;
			Vector2 p = cells[i];
			string name = big ? "lot-l" + (i - small + 1) : "lot-s" + (i + 1);
			MakeLot(objs, name, zones[i % 3], big ? 64 : 32, at(p.x, p.y), big ? 24 : 16, 2);
		}

		// A closed road loop (a world-aligned square, three points per side) driven anticlockwise
		// seen from above: east, north, west, south.
		Transform roads = Obj("roads", root.transform, c, null).transform;
		float l = 40 * f;
		Vector3[] corners = { c + new Vector3(-l, 0, -l), c + new Vector3(l, 0, -l), c + new Vector3(l, 0, l), c + new Vector3(-l, 0, l) };
		int num = 0;
		for (int side = 0; side < 4; side++) {
			Vector3 from = corners[side], to = corners[(side + 1) % 4];
			for (int k = 0; k < 3; k++) {
				GameObject go = Obj("carpoint" + num++, roads, Vector3.Lerp(from, to, k / 3f), "carpoint");
				go.AddComponent<BoxCollider>().size = new Vector3(3, 3, 3);
				CarPoint cp = go.AddComponent<CarPoint>();
				cp.east = side == 0;
				cp.north = side == 1;
				cp.west = side == 2;
				cp.south = side == 3;
			}
		}
		Obj("carspawn0", roads, corners[0], "carspawn");
		Obj("carspawn1", roads, corners[2], "carspawn");
		Obj("cars", root.transform, c, null);

		// Boats sail up the left edge of the view, away from the lots, points 300 apart (a new boat
		// needs that much room).
		Transform water = Obj("water", root.transform, c, null).transform;
		for (int b = 0; b < 6; b++) {
			Obj("boatpoint" + b, water, at(-64, -150 + 300 * (b - 1) / f), "boatpoint").AddComponent<BoatPoint>();
		}

		Obj("minScroll", root.transform, c - new Vector3(300, 0, 300) * f, null);
		Obj("maxScroll", root.transform, c + new Vector3(300, 0, 300) * f, null);
		return root;
	}

	// Parents first, so no component wakes while the city is built under its inactive root.
	static GameObject Obj(string name, Transform parent, Vector3 pos, string tag) {
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.transform.position = pos;
		if (tag != null) {
			go.tag = tag;
		}
		return go;
	}

	// The collider stands on the ground (40 tall for special lots, as Lot.SetBuilding makes it), so
	// a tap ray that goes on underground past its lot meets no other lot.
	static void MakeLot(Transform parent, string name, ZoneType type, int size, Vector3 pos, float box, float h) {
		GameObject go = Obj(name, parent, pos, "lot");
		Lot lot = go.AddComponent<Lot>();
		lot.type = type;
		lot.lotSize = size;
		BoxCollider bc = go.AddComponent<BoxCollider>();
		bc.center = new Vector3(0, h / 2, 0);
		bc.size = new Vector3(box, h, box);
		GameObject model = Obj("model", go.transform, pos, null);
		model.AddComponent<MeshFilter>().sharedMesh = lotMesh;
		model.AddComponent<MeshRenderer>();
	}
}
