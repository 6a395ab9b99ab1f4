/// <summary>
/// What a mission counts.
/// </summary>
public enum MissionType {
	None,
	PopulationReached,
	BuildingsConstructed,
	BuildLvlLot,
	BuildLvlPower,
	HaveNumFabs,
	HaveNumCars,
	HaveNumPlanes,
	HaveNumBoats,
	CarBonusesCollected,
	BoatBonusesCollected
}
