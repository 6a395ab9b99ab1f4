/*
 * Static table of the buyable planes: each entry names its prefab and icon, its title and
 * description, and a speed value, and its position in the list is its purchase index.
 */
using System.Collections.Generic;

/// <summary>
/// Buyable planes in purchase order; "speed" (a double) is passed to Airplane.SetSpeed.
/// </summary>
public static class PlaneDefs {

	/// <summary>
	/// Order matters: PlaneList gives each row its index here, and a row can be bought only when
	/// that index equals City.planesUnlocked, so entries are bought strictly top to bottom.
	/// </summary>
	public static List<DSO> infos = new List<DSO>() {
		new DSO() { { "fab", "plane001" }, { "icon", "plane001" }, { "name", "Crop Duster" }, { "speed", 1.0 }, { "desc", "Low and slow over the fields." } },
		new DSO() { { "fab", "plane002" }, { "icon", "plane002" }, { "name", "Seaplane" }, { "speed", 1.2 }, { "desc", "Lands anywhere wet." } },
		new DSO() { { "fab", "plane003" }, { "icon", "plane003" }, { "name", "Business Jet" }, { "speed", 1.6 }, { "desc", "Meetings at thirty thousand feet." } },
		new DSO() { { "fab", "plane004" }, { "icon", "plane004" }, { "name", "Airliner" }, { "speed", 1.4 }, { "desc", "Peanuts for everyone." } },
		new DSO() { { "fab", "plane005" }, { "icon", "plane005" }, { "name", "Jumbo Jet" }, { "speed", 1.3 }, { "desc", "Big, loud and always late." } }
	};
}
