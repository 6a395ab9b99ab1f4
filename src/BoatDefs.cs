/*
 * Holds the boat catalogue as a static list of string-keyed entries, built once by the static
 * constructor. A boat's list position is its index: BoatList and BoatListItem show entries in this
 * order and unlock them one at a time, and "icon" names the sprite under Sprites/.
 */
using System.Collections.Generic;

public static class BoatDefs {

	public static List<DSO> infos;

	static BoatDefs(){
		
		infos = new List<DSO>(){
			new DSO(){
				{ "fab", "boat005" },
				{ "icon", "boat005" },
                { "name", "Sail Boat" },
                { "speed", 0.2 },
				{ "desc", "Where did the wind go?" }
			},
			new DSO(){
				{ "fab", "boat001" },
				{ "icon", "boat001" },
                { "name", "Fishing Boat" },
				{ "speed", 0.3 },
				{ "desc", "Fishing is the reel deal." }
			},
			new DSO(){
				{ "fab", "boat002" },
				{ "icon", "boat002" },
                { "name", "Yacht" },
				{ "speed", 0.75 },
				{ "desc", "Money can't buy happiness. But it can buy a yacht." }
			},
			new DSO(){
				{ "fab", "boat003" },
				{ "icon", "boat003" },
                { "name", "Cruise Ship" },
				{ "speed", 0.5 },
				{ "desc", "Vacation calories don't count." },
			},
			new DSO(){
				{ "fab", "boat004" },
				{ "icon", "boat004" },
                { "name", "Cargo Ship" },
				{ "speed", 0.4 },
				{ "desc", "Contain your excitment." }
			}
		};
		
	}

}
