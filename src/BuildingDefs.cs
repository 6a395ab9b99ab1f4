using System;
using System.Collections.Generic;

// Mock Data Object - used by the script to browse acceptible building prefabs for assignment to a zone
public static class BuildingDefs {

	public static List<DSO> infos;

	/// <summary>
	/// Fills the catalogue once, before any static method here first reads infos. The methods below
	/// read the keys "size", "fab", "type" and "lvl" on every entry, so each new entry needs all
	/// four. Entries that are not Construction, Bank, Cityhall, Parking, Airport, Port or Power
	/// also carry "dp".
	/// </summary>
	static BuildingDefs() {
		// Built in a local list and published only at the end, so infos is never seen half-filled.
		List<DSO> l = new List<DSO>();

		// "size" must be boxed as an int and "type" as a ZoneType, or the unboxing casts in
		// randInfo throw an InvalidCastException. Construction comes in a 32 and a 64 footprint,
		// so randInfo can match either zone size.
		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x000" },	//preFabTag
				{ "type", ZoneType.Construction },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "New Construction" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x000" },	//preFabTag
				{ "type", ZoneType.Construction },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "New Construction" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x002" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "Bella Norte House" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x003" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","20-100" },		//range of player level for this to appear
				{ "name", "Millbrook Apartments" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x004" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","20-100" },		//range of player level for this to appear
				{ "name", "Oakhurst Apartments" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x009" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Pueblo" }	//displayed building name
			}
		);

		// With "1-8", this entry stops being offered from level 9 on, even after it is unlocked.
		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x012" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","1-8" },		//range of player level for this to appear
				{ "name", "Trailer Homes" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x013" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Log Cabin" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x016" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Canary House" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x029" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Tiny House" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x019" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","8-100" },		//range of player level for this to appear
				{ "name", "Cheri Duplex" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x031" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Gray House" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x036" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Manufactured Home" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x038" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","6-100" },		//range of player level for this to appear
				{ "name", "Cozy Apartments" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x043" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Farmhouse" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x046" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","6-100" },		//range of player level for this to appear
				{ "name", "Flamingo Apartments" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x050" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "Moss Creek Apartments" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x053" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","20-100" },		//range of player level for this to appear
				{ "name", "Tiny Tower" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x059" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "Palm Bay Condos" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x060" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","15-100" },		//range of player level for this to appear
				{ "name", "Ultra Modern House" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x061" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","7-100" },		//range of player level for this to appear
				{ "name", "Bungalow" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x064" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Blue House" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x066" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "BlueMod House" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x067" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "Luxe Apartments" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x068" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","6-100" },		//range of player level for this to appear
				{ "name", "Redroof Apartments" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x069" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","6-100" },		//range of player level for this to appear
				{ "name", "Tudor House" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x071" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","6-100" },		//range of player level for this to appear
				{ "name", "Mission House" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x075" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","4-100" },		//range of player level for this to appear
				{ "name", "Alto House" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x076" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","6-100" },		//range of player level for this to appear
				{ "name", "Villa House" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x077" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","3-100" },		//range of player level for this to appear
				{ "name", "Stucco House" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x078" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","4-100" },		//range of player level for this to appear
				{ "name", "Lavender House" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x080" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","4-100" },		//range of player level for this to appear
				{ "name", "Garden House" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x081" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Hedge House" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x086" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","8-100" },		//range of player level for this to appear
				{ "name", "Cherrywood Apartments" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x087" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","8-100" },		//range of player level for this to appear
				{ "name", "Village Apartments" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x088" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","8-100" },		//range of player level for this to appear
				{ "name", "Shadowridge Apartments" }	//displayed building name
			}
		);

		// 64-footprint entries only match zones whose size is 64, because randInfo compares sizes
		// exactly.
		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x009" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","15-100" },		//range of player level for this to appear
				{ "name", "Empire Apartments" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x012" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","1-10" },		//range of player level for this to appear
				{ "name", "Trailer Park" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x015" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","2-100" },		//range of player level for this to appear
				{ "name", "Bluebird Apartments" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x017" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","6-100" },		//range of player level for this to appear
				{ "name", "Twotone Apartments" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x018" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","2-100" },		//range of player level for this to appear
				{ "name", "Brownstone Apartments" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x020" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","20-100" },		//range of player level for this to appear
				{ "name", "Tree Tower" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x026" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","15-100" },		//range of player level for this to appear
				{ "name", "Metronome Condos" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x031" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","20-100" },		//range of player level for this to appear
				{ "name", "Blossom Court" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x040" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","20-100" },		//range of player level for this to appear
				{ "name", "Crown Tower" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x042" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","15-100" },		//range of player level for this to appear
				{ "name", "Villas Armas" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x053" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","15-100" },		//range of player level for this to appear
				{ "name", "Hills Mansion" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x054" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","15-100" },		//range of player level for this to appear
				{ "name", "Classic Mansion" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x069" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","20-100" },		//range of player level for this to appear
				{ "name", "Harajuku Building" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x071" },	//preFabTag
				{ "type", ZoneType.Residential },	//ZoneType comparer only
				{ "lvl","20-100" },		//range of player level for this to appear
				{ "name", "Sky Portal Tower" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x001" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","5-100" },		//range of player level for this to appear
				{ "name", "Catsup Clinic" },	//displayed building name
				{ "dp", "Reflexes tested" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x005" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","6-100" },		//range of player level for this to appear
				{ "name", "Pepper's Petshop" },	//displayed building name
				{ "dp", "Hamsters escaped" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x006" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Pump 'n Go Gas" },	//displayed building name
				{ "dp", "Tanks filled" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x008" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "Techshare Offices" },	//displayed building name
				{ "dp", "TPS reports filed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x025" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","1-10" },		//range of player level for this to appear
				{ "name", "Orchard" },	//displayed building name
				{ "dp", "Worms found" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x026" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "Starbits Coffee" },	//displayed building name
				{ "dp", "Lattes served" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x027" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","1-4" },		//range of player level for this to appear
				{ "name", "Abandoned Lot" },	//displayed building name
				{ "dp", "Complaints filed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x018" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","5-100" },		//range of player level for this to appear
				{ "name", "Buzz Hut" },	//displayed building name
				{ "dp", "Lattes served" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x015" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","5-100" },		//range of player level for this to appear
				{ "name", "Elm Shop" },	//displayed building name
				{ "dp", "Items sold" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x030" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","7-100" },		//range of player level for this to appear
				{ "name", "Pizza Place" },	//displayed building name
				{ "dp", "Deliveries" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x034" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Warehouse" },	//displayed building name
				{ "dp", "Boxes stacked" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x039" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","6-100" },		//range of player level for this to appear
				{ "name", "Dorado Motel" },	//displayed building name
				{ "dp", "Guests checked in" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x041" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","1-10" },		//range of player level for this to appear
				{ "name", "Cornfield" },	//displayed building name
				{ "dp", "Crows fed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x042" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","1-8" },		//range of player level for this to appear
				{ "name", "Field" },	//displayed building name
				{ "dp", "Grass baled" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x044" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","1-8" },		//range of player level for this to appear
				{ "name", "Barn" },	//displayed building name
				{ "dp", "Animals sheltered" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x045" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","1-10" },		//range of player level for this to appear
				{ "name", "Silos" },	//displayed building name
				{ "dp", "Mice fed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x047" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","5-100" },		//range of player level for this to appear
				{ "name", "Tire Shop" },	//displayed building name
				{ "dp", "Tires rotated" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x048" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","5-100" },		//range of player level for this to appear
				{ "name", "Dental Office" },	//displayed building name
				{ "dp", "Teeth Cleaned" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x049" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","3-100" },		//range of player level for this to appear
				{ "name", "Ice Cream Stand" },	//displayed building name
				{ "dp", "Cones served" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x051" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","9-100" },		//range of player level for this to appear
				{ "name", "Legal Offices" },	//displayed building name
				{ "dp", "Lawsuits filed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x054" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","3-12" },		//range of player level for this to appear
				{ "name", "Billboard" },	//displayed building name
				{ "dp", "Grafitti removed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x055" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","3-100" },		//range of player level for this to appear
				{ "name", "Minimart" },	//displayed building name
				{ "dp", "Large drinks sold" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x056" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","3-100" },		//range of player level for this to appear
				{ "name", "Sky Burger" },	//displayed building name
				{ "dp", "Burgers sold" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x057" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","7-100" },		//range of player level for this to appear
				{ "name", "Gray & Grey Offices" },	//displayed building name
				{ "dp", "Memos sent" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x065" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","4-100" },		//range of player level for this to appear
				{ "name", "Town Corner" },	//displayed building name
				{ "dp", "Receipts printed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x070" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","3-100" },		//range of player level for this to appear
				{ "name", "Diner" },	//displayed building name
				{ "dp", "cups of joe served" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x072" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","7-100" },		//range of player level for this to appear
				{ "name", "Sushi Restaurant" },	//displayed building name
				{ "dp", "rolls served" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x073" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","3-100" },		//range of player level for this to appear
				{ "name", "Quickstop" },	//displayed building name
				{ "dp", "Windshields washed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x074" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","6-100" },		//range of player level for this to appear
				{ "name", "Radio Station" },	//displayed building name
				{ "dp", "new albums played" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x079" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","5-100" },		//range of player level for this to appear
				{ "name", "Taco Shop" },	//displayed building name
				{ "dp", "Tacos eaten" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x082" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","6-100" },		//range of player level for this to appear
				{ "name", "Greystone Offices" },	//displayed building name
				{ "dp", "Leases signed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x083" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","5-100" },		//range of player level for this to appear
				{ "name", "Fast Food" },	//displayed building name
				{ "dp", "Orders to go" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x084" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","5-100" },		//range of player level for this to appear
				{ "name", "Veterinary Clinic" },	//displayed building name
				{ "dp", "Animals coned" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x085" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","8-100" },		//range of player level for this to appear
				{ "name", "Creative Studios" },	//displayed building name
				{ "dp", "Pieces sold" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x089" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","8-100" },		//range of player level for this to appear
				{ "name", "Cheese Shop" },	//displayed building name
				{ "dp", "Cheeses sold" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x090" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","8-100" },		//range of player level for this to appear
				{ "name", "Flower Shop" },	//displayed building name
				{ "dp", "Bouquets sold" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x091" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "Art Gallery" },	//displayed building name
				{ "dp", "Paintings sold" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x092" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "Jewelry Store" },	//displayed building name
				{ "dp", "Rings sold" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x093" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","8-100" },		//range of player level for this to appear
				{ "name", "Bakery" },	//displayed building name
				{ "dp", "Rolls baked" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x094" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","5-100" },		//range of player level for this to appear
				{ "name", "Fireworks Stand" },	//displayed building name
				{ "dp", "Sparklers sold" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x095" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","3-100" },		//range of player level for this to appear
				{ "name", "Laundromat" },	//displayed building name
				{ "dp", "Sweaters shrunk" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x096" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","6-100" },		//range of player level for this to appear
				{ "name", "Motorcycle Dealer" },	//displayed building name
				{ "dp", "Motorcycles sold" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x097" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","6-100" },		//range of player level for this to appear
				{ "name", "Electronic Store" },	//displayed building name
				{ "dp", "Printers sold" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x098" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","3-100" },		//range of player level for this to appear
				{ "name", "Fried Chicken" },	//displayed building name
				{ "dp", "Buckets sold" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x099" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","6-100" },		//range of player level for this to appear
				{ "name", "Health Food" },	//displayed building name
				{ "dp", "Organic apples sold" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x100" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","4-100" },		//range of player level for this to appear
				{ "name", "Pharmacy" },	//displayed building name
				{ "dp", "Prescriptions filled" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x008" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "YumTown Supermarket" },	//displayed building name
				{ "dp", "Aisle cleanups" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x004" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","8-100" },		//range of player level for this to appear
				{ "name", "Hotel Azul" },	//displayed building name
				{ "dp", "Keys lost" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x005" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","8-100" },		//range of player level for this to appear
				{ "name", "Linguini Kitchen" },	//displayed building name
				{ "dp", "Tomatoes sauced" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x006" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "LLP Offices" },	//displayed building name
				{ "dp", "Interns hired" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x001" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "Deco Theatre" },	//displayed building name
				{ "dp", "Films shown" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x010" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","1-10" },		//range of player level for this to appear
				{ "name", "Dairy" },	//displayed building name
				{ "dp", "Cows milked" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x011" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","1-8" },		//range of player level for this to appear
				{ "name", "Large Cornfield" },	//displayed building name
				{ "dp", "Crows fed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x021" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","6-100" },		//range of player level for this to appear
				{ "name", "Box Factory" },	//displayed building name
				{ "dp", "Boxes shipped" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x022" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","3-12" },		//range of player level for this to appear
				{ "name", "Vineyard" },	//displayed building name
				{ "dp", "Bottles sold" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x024" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","8-100" },		//range of player level for this to appear
				{ "name", "Chemical Factory" },	//displayed building name
				{ "dp", "Solvents created" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x025" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","3-12" },		//range of player level for this to appear
				{ "name", "Drive-in" },	//displayed building name
				{ "dp", "Popcorn sold" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x027" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","3-100" },		//range of player level for this to appear
				{ "name", "Strip Mall" },	//displayed building name
				{ "dp", "Storefronts leased" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x030" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "Shopping Center" },	//displayed building name
				{ "dp", "Mall cops employed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x032" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "Big Box Store" },	//displayed building name
				{ "dp", "Memberships sold" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x037" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","20-100" },		//range of player level for this to appear
				{ "name", "Empire Tower" },	//displayed building name
				{ "dp", "Elevators ridden" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x038" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","20-100" },		//range of player level for this to appear
				{ "name", "Hyball Building" },	//displayed building name
				{ "dp", "Windows cleaned" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x039" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","6-100" },		//range of player level for this to appear
				{ "name", "Car Dealership" },	//displayed building name
				{ "dp", "Cars sold" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x043" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","15-100" },		//range of player level for this to appear
				{ "name", "Star Tower" },	//displayed building name
				{ "dp", "offices leased" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x045" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","1-10" },		//range of player level for this to appear
				{ "name", "Family Farm" },	//displayed building name
				{ "dp", "pigs fed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x048" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","8-100" },		//range of player level for this to appear
				{ "name", "Industrial Lab" },	//displayed building name
				{ "dp", "products developed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x049" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","8-100" },		//range of player level for this to appear
				{ "name", "Plant Nursery" },	//displayed building name
				{ "dp", "shrubberies sold" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x050" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","15-100" },		//range of player level for this to appear
				{ "name", "Resort" },	//displayed building name
				{ "dp", "sandals lost" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x052" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","4-20" },		//range of player level for this to appear
				{ "name", "Farmer's Market" },	//displayed building name
				{ "dp", "cucumbers sold" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x055" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","4-100" },		//range of player level for this to appear
				{ "name", "Metal Supply" },	//displayed building name
				{ "dp", "I-beams sold" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x060" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","8-100" },		//range of player level for this to appear
				{ "name", "Mini Golf" },	//displayed building name
				{ "dp", "Holes in one" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x064" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","8-100" },		//range of player level for this to appear
				{ "name", "Hydroponic Farm" },	//displayed building name
				{ "dp", "Crops harvested" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x067" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "Seafood Restaurant" },	//displayed building name
				{ "dp", "Chowders served" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x068" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","8-100" },		//range of player level for this to appear
				{ "name", "Bottling Plant" },	//displayed building name
				{ "dp", "Bottles missing" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x072" },	//preFabTag
				{ "type", ZoneType.Business },	//ZoneType comparer only
				{ "lvl","8-100" },		//range of player level for this to appear
				{ "name", "Water Park" },	//displayed building name
				{ "dp", "Swimsuits lost" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x010" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Mini Playground" },	//displayed building name
				{ "dp", "Toys lost" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x011" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Water Tower" },	//displayed building name
				{ "dp", "Leaks patched" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x007" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","5-100" },		//range of player level for this to appear
				{ "name", "Mini Park" },	//displayed building name
				{ "dp", "Pigeons fed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x014" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Community Garden" },	//displayed building name
				{ "dp", "Weeds pulled" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x017" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Public Parking Lot" },	//displayed building name
				{ "dp", "Cars towed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x020" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","5-100" },		//range of player level for this to appear
				{ "name", "Public Library" },	//displayed building name
				{ "dp", "Books returned" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x023" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","5-100" },		//range of player level for this to appear
				{ "name", "Tennis Court" },	//displayed building name
				{ "dp", "Balls lost" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x028" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Pumping Station" },	//displayed building name
				{ "dp", "Water tanks filled" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x032" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Pond" },	//displayed building name
				{ "dp", "Ducks fed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x033" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Pet Cemetery" },	//displayed building name
				{ "dp", "Flowers laid" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x035" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Water Tank" },	//displayed building name
				{ "dp", "Gallons stored" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x037" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "Jail" },	//displayed building name
				{ "dp", "Prisoners housed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x040" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","5-100" },		//range of player level for this to appear
				{ "name", "Preschool" },	//displayed building name
				{ "dp", "Naps taken" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x052" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","5-100" },		//range of player level for this to appear
				{ "name", "Basketball Court" },	//displayed building name
				{ "dp", "Three-pointers" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x058" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","5-100" },		//range of player level for this to appear
				{ "name", "Small Plaza" },	//displayed building name
				{ "dp", "Hotdogs sold" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x062" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","5-100" },		//range of player level for this to appear
				{ "name", "Post Office" },	//displayed building name
				{ "dp", "Letters Mailed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x063" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","5-100" },		//range of player level for this to appear
				{ "name", "DMV" },	//displayed building name
				{ "dp", "Cars registered" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x002" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","5-100" },		//range of player level for this to appear
				{ "name", "Fire Station" },	//displayed building name
				{ "dp", "Trucks washed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x003" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","7-100" },		//range of player level for this to appear
				{ "name", "Hospital" },	//displayed building name
				{ "dp", "Patients discharged" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x007" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "Police Station" },	//displayed building name
				{ "dp", "Mugshots taken" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x013" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Baseball Field" },	//displayed building name
				{ "dp", "Homeruns hit" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x014" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Community Pool" },	//displayed building name
				{ "dp", "Cannonballs" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x016" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","1-15" },		//range of player level for this to appear
				{ "name", "Campground" },	//displayed building name
				{ "dp", "Weenies roasted" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x019" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Soccer Field" },	//displayed building name
				{ "dp", "Goals scored" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x023" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "Isometric Plaza" },	//displayed building name
				{ "dp", "Bitizens relaxed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x028" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","5-100" },		//range of player level for this to appear
				{ "name", "Recycling Center" },	//displayed building name
				{ "dp", "Cans Recycled" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x029" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","5-100" },		//range of player level for this to appear
				{ "name", "Treatment Plant" },	//displayed building name
				{ "dp", "Goldfish found" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x033" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Large Lake" },	//displayed building name
				{ "dp", "Swans a swimming" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x034" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "University" },	//displayed building name
				{ "dp", "Degrees earned" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x035" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","3-100" },		//range of player level for this to appear
				{ "name", "Elementary School" },	//displayed building name
				{ "dp", "Notes passed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x036" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","7-100" },		//range of player level for this to appear
				{ "name", "High School" },	//displayed building name
				{ "dp", "Tests taken" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x041" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","5-100" },		//range of player level for this to appear
				{ "name", "Power Substation" },	//displayed building name
				{ "dp", "Megawatts transferred" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x044" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","3-100" },		//range of player level for this to appear
				{ "name", "Large Parking Lot" },	//displayed building name
				{ "dp", "Doors dinged" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x046" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "Bus Depot" },	//displayed building name
				{ "dp", "Bus tickets sold" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x047" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","6-100" },		//range of player level for this to appear
				{ "name", "City Dump" },	//displayed building name
				{ "dp", "Matresses discarded" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x051" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","7-100" },		//range of player level for this to appear
				{ "name", "Cemetery" },	//displayed building name
				{ "dp", "Wreaths laid" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x056" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","8-100" },		//range of player level for this to appear
				{ "name", "Military Base" },	//displayed building name
				{ "dp", "Potatoes peeled" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x057" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","8-100" },		//range of player level for this to appear
				{ "name", "Prison" },	//displayed building name
				{ "dp", "Auto plates stamped" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x058" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "Arboretum" },	//displayed building name
				{ "dp", "Plants watered" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x059" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","5-100" },		//range of player level for this to appear
				{ "name", "Middle School" },	//displayed building name
				{ "dp", "Spitballs shot" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x061" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "Natural History Museum" },	//displayed building name
				{ "dp", "Fossils displayed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x062" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "Outdoor Theater" },	//displayed building name
				{ "dp", "Shows performed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x063" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "Art Museum" },	//displayed building name
				{ "dp", "Pieces Exhibited" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x065" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","8-100" },		//range of player level for this to appear
				{ "name", "Ice Rink" },	//displayed building name
				{ "dp", "Skates rented" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x066" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","10-100" },		//range of player level for this to appear
				{ "name", "Japanese Garden" },	//displayed building name
				{ "dp", "Plants trimmed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x070" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","50-100" },		//range of player level for this to appear
				{ "name", "Rocket Launch Pad" },	//displayed building name
				{ "dp", "Rockets launched" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x073" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","50-100" },		//range of player level for this to appear
				{ "name", "Angkor Wat" },	//displayed building name
				{ "dp", "Tourists lost" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x074" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","50-100" },		//range of player level for this to appear
				{ "name", "Arc De Triomphe" },	//displayed building name
				{ "dp", "Souvenirs bought" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x075" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","50-100" },		//range of player level for this to appear
				{ "name", "Brandenburg Gate" },	//displayed building name
				{ "dp", "Tours taken" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x076" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","50-100" },		//range of player level for this to appear
				{ "name", "Coit tower" },	//displayed building name
				{ "dp", "Panoramas taken" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x077" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","50-100" },		//range of player level for this to appear
				{ "name", "Diet Building" },	//displayed building name
				{ "dp", "Laws created" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x078" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","50-100" },		//range of player level for this to appear
				{ "name", "Eiffel Tower" },	//displayed building name
				{ "dp", "Selfies taken" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x079" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","50-100" },		//range of player level for this to appear
				{ "name", "Ellis Island" },	//displayed building name
				{ "dp", "Audio tours taken" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x080" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","50-100" },		//range of player level for this to appear
				{ "name", "White House" },	//displayed building name
				{ "dp", "Bills signed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x081" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","50-100" },		//range of player level for this to appear
				{ "name", "Trevi Fountain" },	//displayed building name
				{ "dp", "Coins tossed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x082" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","50-100" },		//range of player level for this to appear
				{ "name", "Gateway of India" },	//displayed building name
				{ "dp", "Photos taken" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x083" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","50-100" },		//range of player level for this to appear
				{ "name", "Guggenheim Museum" },	//displayed building name
				{ "dp", "Flash photos taken" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x084" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","50-100" },		//range of player level for this to appear
				{ "name", "Himeji Castle" },	//displayed building name
				{ "dp", "Field trip visits" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x085" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","50-100" },		//range of player level for this to appear
				{ "name", "Myan Ruins" },	//displayed building name
				{ "dp", "Kilocalories burned" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x086" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","50-100" },		//range of player level for this to appear
				{ "name", "Neuschwanstein Castle" },	//displayed building name
				{ "dp", "Memories created" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x087" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","50-100" },		//range of player level for this to appear
				{ "name", "Yomeimon Gate" },	//displayed building name
				{ "dp", "Tourists awed" }     // daily production bonus type (for construction popup)
			}
		);

		l.Add(
			new DSO{
				{ "size", 64 },		//size
				{ "fab", "64x088" },	//preFabTag
				{ "type", ZoneType.Service },	//ZoneType comparer only
				{ "lvl","50-100" },		//range of player level for this to appear
				{ "name", "St. Basil's Cathedral" },	//displayed building name
				{ "dp", "Home movies filmed" }     // daily production bonus type (for construction popup)
			}
		);

		// Bank, Cityhall, Parking, Airport, Port and Power are handled as special kinds below.
		// randInfo offers them without any unlock. randLockedInfo and BuildingInfoList always skip
		// them.
		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x022" },	//preFabTag
				{ "type", ZoneType.Bank },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Bank" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x021" },	//preFabTag
				{ "type", ZoneType.Cityhall },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "City Hall" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 32 },		//size
				{ "fab", "32x024" },	//preFabTag
				{ "type", ZoneType.Parking },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Parking Garage" }	//displayed building name
			}
		);

		// The "fab" tag is what infoWithFab matches on and what Player.buildings and
		// Player.builtInBuildings are keyed by. A tag needs no size prefix, but it must be unique,
		// because infoWithFab returns only the first match.
		l.Add(
			new DSO{
				{ "size", 128 },		//size
				{ "fab", "airport" },	//preFabTag
				{ "type", ZoneType.Airport },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Airport" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 128 },		//size
				{ "fab", "port" },	//preFabTag
				{ "type", ZoneType.Port },	//ZoneType comparer only
				{ "lvl","1-100" },		//range of player level for this to appear
				{ "name", "Port" }	//displayed building name
			}
		);

		// Each Power entry covers a single level. For example, "7-7" gives min 7 and max 7, so
		// only a level-7 player gets "power_7". None of these ranges ends in 100, so a level above
		// 16 finds no Power entry at all, and randInfo returns null for a Power zone.
		l.Add(
			new DSO{
				{ "size", 128 },		//size
				{ "fab", "power_1" },	//preFabTag
				{ "type", ZoneType.Power },	//ZoneType comparer only
				{ "lvl","1-1" },		//range of player level for this to appear
				{ "name", "1 Wind Turbine" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 128 },		//size
				{ "fab", "power_2" },	//preFabTag
				{ "type", ZoneType.Power },	//ZoneType comparer only
				{ "lvl","2-2" },		//range of player level for this to appear
				{ "name", "2 Wind Turbines" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 128 },		//size
				{ "fab", "power_3" },	//preFabTag
				{ "type", ZoneType.Power },	//ZoneType comparer only
				{ "lvl","3-3" },		//range of player level for this to appear
				{ "name", "3 Wind Turbines" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 128 },		//size
				{ "fab", "power_4" },	//preFabTag
				{ "type", ZoneType.Power },	//ZoneType comparer only
				{ "lvl","4-4" },		//range of player level for this to appear
				{ "name", "4 Wind Turbines" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 128 },		//size
				{ "fab", "power_5" },	//preFabTag
				{ "type", ZoneType.Power },	//ZoneType comparer only
				{ "lvl","5-5" },		//range of player level for this to appear
				{ "name", "5 Wind Turbines" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 128 },		//size
				{ "fab", "power_6" },	//preFabTag
				{ "type", ZoneType.Power },	//ZoneType comparer only
				{ "lvl","6-6" },		//range of player level for this to appear
				{ "name", "6 Wind Turbines" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 128 },		//size
				{ "fab", "power_7" },	//preFabTag
				{ "type", ZoneType.Power },	//ZoneType comparer only
				{ "lvl","7-7" },		//range of player level for this to appear
				{ "name", "7 Wind Turbines" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 128 },		//size
				{ "fab", "power_8" },	//preFabTag
				{ "type", ZoneType.Power },	//ZoneType comparer only
				{ "lvl","8-8" },		//range of player level for this to appear
				{ "name", "8 Wind Turbines" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 128 },		//size
				{ "fab", "power_9" },	//preFabTag
				{ "type", ZoneType.Power },	//ZoneType comparer only
				{ "lvl","9-9" },		//range of player level for this to appear
				{ "name", "9 Wind Turbines" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 128 },		//size
				{ "fab", "power_10" },	//preFabTag
				{ "type", ZoneType.Power },	//ZoneType comparer only
				{ "lvl","10-10" },		//range of player level for this to appear
				{ "name", "10 Wind Turbines" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 128 },		//size
				{ "fab", "power_11" },	//preFabTag
				{ "type", ZoneType.Power },	//ZoneType comparer only
				{ "lvl","11-11" },		//range of player level for this to appear
				{ "name", "11 Wind Turbines" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 128 },		//size
				{ "fab", "power_12" },	//preFabTag
				{ "type", ZoneType.Power },	//ZoneType comparer only
				{ "lvl","12-12" },		//range of player level for this to appear
				{ "name", "12 Wind Turbines" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 128 },		//size
				{ "fab", "power_13" },	//preFabTag
				{ "type", ZoneType.Power },	//ZoneType comparer only
				{ "lvl","13-13" },		//range of player level for this to appear
				{ "name", "13 Wind Turbines" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 128 },		//size
				{ "fab", "power_14" },	//preFabTag
				{ "type", ZoneType.Power },	//ZoneType comparer only
				{ "lvl","14-14" },		//range of player level for this to appear
				{ "name", "14 Wind Turbines" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 128 },		//size
				{ "fab", "power_15" },	//preFabTag
				{ "type", ZoneType.Power },	//ZoneType comparer only
				{ "lvl","15-15" },		//range of player level for this to appear
				{ "name", "15 Wind Turbines" }	//displayed building name
			}
		);

		l.Add(
			new DSO{
				{ "size", 128 },		//size
				{ "fab", "power_16" },	//preFabTag
				{ "type", ZoneType.Power },	//ZoneType comparer only
				{ "lvl","16-16" },		//range of player level for this to appear
				{ "name", "16 Wind Turbines" }	//displayed building name
			}
		);

		// infos is a public field, so other code can still add to or replace the list after this
		// point.
		infos = l;
	}

	// random building of a given type; from the special ones and the ones already unlocked
	public static DSO randInfo(int wSize,ZoneType wType,int wLvl)
	{
		// Collects every entry that qualifies, so that each one has the same chance of being
		// picked.
		List<DSO> b = new List<DSO> ();
		for (int i = 0; i < infos.Count; i++) {
			DSO info = infos [i];

			// These are unboxing casts. An entry with a missing key or a value of the wrong type
			// fails here.
			ZoneType infoType = (ZoneType)info["type"];
			string infoPreFab = (string)info["fab"];
			int infoSize = (int)info["size"];
			string infoLvlStr = (string)info["lvl"];
			// For example, "10-100" splits into "10" and "100", giving min 10 and max 100. A range
			// without a '-' makes splits[1] throw an IndexOutOfRangeException.
			string[] splits = infoLvlStr.Split ('-');
			int infoLvlMin = int.Parse (splits [0]);
			int infoLvlMax = int.Parse (splits [1]);
			// 100 works as an open upper bound. With "10-100", a level-150 player still qualifies,
			// because max becomes int.MaxValue. Any other max, such as the 10 in "1-10", stays
			// inclusive: level 10 passes and level 11 does not.
			if (infoLvlMax == 100) {
				infoLvlMax = int.MaxValue;
			}

			// only "special" ones or ones already unlocked
			// Special kinds qualify with no unlock. Any other entry needs its tag in
			// Player.builtInBuildings or in Player.buildings. Both lookups need those dictionaries
			// to exist before the first call.
			if (infoType == ZoneType.Construction ||
				infoType == ZoneType.Port ||
				infoType == ZoneType.Bank ||
				infoType == ZoneType.Power ||
				infoType == ZoneType.Cityhall ||
				infoType == ZoneType.Parking ||
				infoType == ZoneType.Airport ||
				Player.builtInBuildings.ContainsKey(infoPreFab) ||
				Player.buildings.ContainsKey(infoPreFab)
			) {
				// right size, type and level -- could build
				if (infoSize == wSize && infoType == wType && wLvl >= infoLvlMin && wLvl <= infoLvlMax)
					b.Add (info);
			}
		}
		// Returns null when nothing fits, for example for a Power zone above level 16, or when no
		// Residential entry of that size is unlocked. Callers must handle null.
		if (b.Count == 0)
			return null;
		// The entry returned is the shared catalogue object, not a copy.
		return b[RXRandom.Range(0,b.Count)];
	}

	// search thru the infolist for a specific pre-fab by name
	// probably here b/c it was easier to keep data in one place
	public static DSO infoWithFab(string fName)
	{
		// This is a linear, case-sensitive ordinal comparison over the whole catalogue. The
		// earliest entry with that tag wins. fName must not be null when it is compared with an
		// entry, but a null fName simply never matches and gives null.
		for (int i = 0; i < infos.Count; i++) {
			if (((string)infos [i] ["fab"]).Equals (fName))
				return infos [i];
		}
		// An unknown tag gives null rather than an exception.
		return null;
	}

	// random building that is locked (and, could be) for next level up
	public static DSO randLockedInfo()
	{
		// Ignores player level completely. An entry counts as locked here as soon as its tag is
		// absent from Player.buildings. Player.builtInBuildings is not consulted.
		List<DSO> b = new List<DSO> ();
		for (int i = 0; i < infos.Count; i++) {
			DSO info = infos [i];

			ZoneType infoType = (ZoneType)info["type"];
			string infoPreFab = (string)info["fab"];

			// ignore "special" ones
			// Skips the special kinds and anything already in Player.buildings. Everything left is
			// a candidate.
			if (infoType == ZoneType.Construction ||
				infoType == ZoneType.Port ||
				infoType == ZoneType.Airport ||
				infoType == ZoneType.Bank ||
				infoType == ZoneType.Power ||
				infoType == ZoneType.Cityhall ||
				infoType == ZoneType.Parking ||
				Player.buildings.ContainsKey(infoPreFab)
			) {
				continue;	
			}

			b.Add (info);
		}
		// Returns null once every non-special entry is in Player.buildings.
		if (b.Count == 0)
			return null;
		// Each remaining candidate has the same chance of being picked, whatever its level range.
		return b[RXRandom.Range(0,b.Count)];
	}

	// probably here b/c it was easier to keep data in one place
	public static List<DSO> BuildingInfoList(bool locked)
	{
		// Returns a fresh list on every call, though the entries in it are the shared catalogue
		// objects. Level ranges are not applied.
		List<DSO> b = new List<DSO> ();
		for (int i = 0; i < infos.Count; i++) {
			DSO info = infos [i];

			ZoneType infoType = (ZoneType)info["type"];
			string infoPreFab = (string)info["fab"];

			// ignore "special" ones
			// Special kinds never appear in either list.
			if (infoType == ZoneType.Construction ||
				infoType == ZoneType.Port ||
				infoType == ZoneType.Airport ||
				infoType == ZoneType.Bank ||
				infoType == ZoneType.Power ||
				infoType == ZoneType.Cityhall ||
				infoType == ZoneType.Parking
			) {
				continue;	
			}

			// Locked means the tag is in neither dictionary.
			if (locked) {
				if (!Player.builtInBuildings.ContainsKey (infoPreFab) && !Player.buildings.ContainsKey(infoPreFab))
					b.Add (info);
 			} else {
				// Unlocked means the tag is in Player.buildings but not in
				// Player.builtInBuildings. So an entry in builtInBuildings is in neither list,
				// even though randInfo treats it as available.
				if (!Player.builtInBuildings.ContainsKey (infoPreFab) &&  Player.buildings.ContainsKey(infoPreFab))
					b.Add (info);
			}
		}
		// Entries keep catalogue order. The list is empty, not null, when nothing matches.
		return b;
	}
}
