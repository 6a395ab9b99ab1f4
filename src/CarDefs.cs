/*
 * Holds a fixed table of 21 car definitions. Each entry gives a prefab name, an icon sprite name,
 * a display name and a description. CarList builds one row per entry in list order, and
 * CarListItem passes each entry's position to City.CarCost and compares it with City.carsUnlocked.
 * Reordering, inserting or removing entries therefore changes which car is bought next and what it
 * costs. The icon names are loaded from the Sprites resource folder by CarListItem.
 */
using System.Collections.Generic;

	public static class CarDefs {

		/// <summary>
		/// Position in this list is the car's unlock index.
		/// </summary>
		public static List<DSO> infos;

		static CarDefs() {
			// Filled once by the static constructor before first use. Nothing here adds or removes
			// entries later.
			infos = new List<DSO> () {
				new DSO () {
					{"fab","car001"},
					{"icon","car001"},
					{"name","Purple Sedan"},
					{"desc","Four doors, four wheels and three hubcaps."},
				},
				new DSO () {
					{"fab","car002"},
					{"icon","car002"},
					{"name","Red SUV"},
					{"desc","Great sound system, not so great fuel economy."},
				},
				new DSO () {
					{"fab","car003"},
					{"icon","car003"},
					{"name","Aqua Pickup"},
					{"desc","A great platform for bumper stickers."},
				},
				new DSO () {
					{"fab","car004"},
					{"icon","car004"},
					{"name","Yellow Cab"},
					{"desc","Relic of a bygone era. Now haunts the streets."},
				},
				new DSO () {
					{"fab","car005"},
					{"icon","car005"},
					{"name","Police Cruiser"},
					{"desc","Whoop Whoop! It's the fuzz!"},
				},

				new DSO () {
					{"fab","car006"},
					{"icon","car006"},
					{"name","Green Sedan"},
					{"desc","Land yacht. More hood than car."},
				},
				new DSO () {
					{"fab","car007"},
					{"icon","car007"},
					{"name","Green Pickup"},
					{"desc","Need to move stuff? This will do the job."},
				},
				new DSO () {
					{"fab","car008"},
					{"icon","car008"},
					{"name","Black Sedan"},
					{"desc","Tinted windows for important people."},
				},				
				new DSO () {
					{"fab","car009"},
					{"icon","car009"},
					{"name","Brown Van"},
					{"desc","Sign here please."},
				},
				new DSO () {
					{"fab","car010"},
					{"icon","car010"},
					{"name","White Pickup"},
					{"desc","Perfect for transporting any material."},
				},

				new DSO () {
					{"fab","car011"},
					{"icon","car011"},
					{"name","Orange Hatchback"},
					{"desc","Small, practical, orange."},
				},
				new DSO () {
					{"fab","car012"},
					{"icon","car012"},
					{"name","Ambulance"},
					{"desc","Here to lend a helping hand."},
				},
				new DSO () {
					{"fab","car013"},
					{"icon","car013"},
					{"name","Monster Truck"},
					{"desc","Jumps up to 5 school busses!"},
				},
				new DSO () {
					{"fab","car014"},
					{"icon","car014"},
					{"name","Grocery Truck"},
					{"desc","Out of the way! Fresh produce here!"},
				},
				new DSO () {
					{"fab","car015"},
					{"icon","car015"},
					{"name","Fire Truck"},
					{"desc","We still make house calls!"},
				},

				new DSO () {
					{"fab","car016"},
					{"icon","car016"},
					{"name","City bus"},
					{"desc","Please have correct fare ready."},
				},
				new DSO () {
					{"fab","car017"},
					{"icon","car017"},
					{"name","Motorhome"},
					{"desc","It's a palace on wheels."},
				},
				new DSO () {
					{"fab","car018"},
					{"icon","car018"},
					{"name","Micro Car"},
					{"desc","Batteries not included."},
				},
				new DSO () {
					{"fab","car019"},
					{"icon","car019"},
					{"name","Recycle Truck"},
					{"desc","Never refuse to reuse your refuse."},
				},
				new DSO () {
					{"fab","car020"},
					{"icon","car020"},
					{"name","School Bus"},
					{"desc","Stop when red lights flash."},
				},
				new DSO () {
					{"fab","car021"},
					{"icon","car021"},
					{"name","Minivan"},
					{"desc","Baby on board!"},
				},
						
			};
		}


	}
