/*
 * Fixed colours per zone type, with TypeColor mapping a ZoneType to its field and any other value
 * to black. Bank, Power, Airport and Port share one grey.
 */
using UnityEngine;

public static class ZoneColors {

	/// <summary>
	/// Components are the hex bytes divided by 255; for example, 0x7c is 124, and 124/255 ≈ 0.486.
	/// </summary>
	public static Color Residential = new Color(.4862745098039216f, .7490196078431373f, .3019607843137255f); //7cbf4d
	public static Color Business = new Color(.1568627450980392f, .5137254901960784f, .7490196078431373f); //2883bf
	public static Color Service = new Color(.7490196078431373f, .6862745098039216f, 0); // bfaf00
	public static Color Bank = new Color(.2509803921568627f, .2509803921568627f, .2509803921568627f); // 404040
	public static Color Power = new Color(.2509803921568627f, .2509803921568627f, .2509803921568627f); // 404040
	public static Color Airport = new Color(.2509803921568627f, .2509803921568627f, .2509803921568627f); // 404040
	public static Color Port = new Color(.2509803921568627f, .2509803921568627f, .2509803921568627f); // 404040

    /// <summary>
    /// The fields are public and writable, so TypeColor returns whatever value they hold when
    /// called.
    /// </summary>
    public static Color TypeColor(ZoneType z) {
        switch (z) {
            case ZoneType.Residential: return Residential;
            case ZoneType.Business: return Business;
            case ZoneType.Service: return Service;
            case ZoneType.Bank: return Bank;
            case ZoneType.Power: return Power;
            case ZoneType.Airport: return Airport;
            case ZoneType.Port: return Port;
            default: return Color.black;
        }
    }
}
