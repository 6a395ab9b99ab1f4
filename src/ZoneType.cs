/// <summary>
/// Lot and building zones; saves keep the int value.
/// </summary>
public enum ZoneType {
	None,
	Residential,
	Business,
	Service,
	Construction,
	Bank,
	Cityhall,
	Parking,
	Power,
	Airport,
	Port
}
