/*
 * Holds a fixed table of purchasable upgrades and turns per-upgrade purchase counts into summed
 * numeric variables keyed by UpgradeVar name. LoadCounts takes a count dictionary, zeroes every
 * existing variable, then adds count times varDelta for each upgrade whose id has a count.
 * Upgrades that share one UpgradeVar therefore sum into a single value, which GetVar reads back,
 * returning 0 when it was never set. ClearCounts zeroes the counts of tier 1+ upgrades and every
 * variable whose name lacks the Epic prefix, leaving tier-0 counts and Epic variables as they
 * were. The tier-0 test and the Epic name prefix are separate markers, and each tier-0 upgrade
 * here uses an Epic-named variable so the two agree.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class UpgradeDefs
{
    /// <summary>
    /// Filled once by the static initializer: tier 1–8 upgrades, an empty entry after each of tiers
    /// 1 through 7, then the tier-0 upgrades.
    /// </summary>
    public static List<DSO> items = BuildItems();

    // --- Runtime state ---
    public static Dictionary<string, int> uCounts = new Dictionary<string, int>();

    /// <summary>
    /// A tier counts as complete once the city level has passed it. With cityLvl 3, tiers 1 and 2
    /// return true and tier 3 returns false.
    /// </summary>
    public static bool IsTierComplete(int tNum) 
    {
        return (tNum < Player.cityLvl);
    }

    public static void ClearCounts()
    {
        foreach (var diso in items) {
            // Empty table entries have no keys, so the ContainsKey checks must run before the
            // casts. Tier-0 upgrades fail the t > 0 test and keep their counts.
            if (diso.ContainsKey("id") && diso.ContainsKey("t") && (int)diso["t"] > 0) {
                string key = (string)diso["id"];
                // Only ids already present are zeroed. Missing ids are not added.
                if (uCounts.ContainsKey(key)) {
                    uCounts[key] = 0;
                }
            }
        }

        // Epic variables are left alone, so their values still match the preserved tier-0 counts.
        ResetNonEpicVars();
    }

    public static void LoadCounts(Dictionary<string, int> newCounts)
    {
        // A null newCounts throws here, before any state changes.
        Debug.Log("UpgradeDefs.LoadCounts: " + newCounts.Count);
        uCounts = newCounts;

        // resetting first is the simplest
        ResetNonEpicVars();
        ResetEpicVars();

        // There is no tier check here, so tier-0 counts are applied as well. Ids in newCounts that
        // match no table entry are ignored.
        foreach (var diso in items) {
            if (diso.ContainsKey("id") ) {
                string key = (string)diso["id"];
                if (uCounts.ContainsKey(key)) {
                    int cnt = uCounts[key];

                    // Because IncVar adds, upgrades on one variable sum. For example, ltax0 with
                    // count 3 (3 × 0.1) plus ltax2 with count 1 (1 × 1.0) leaves AllLotMult at
                    // 1.3. The max field is not checked against cnt.
                    IncVar((UpgradeVar)diso["var"], cnt * (double)diso["varDelta"]);
                }
            }
        }
    }

    // --- Variable Access ---
    
    public static double RefAmt = 1000000;

    /// <summary>
    /// Creates the key if it is absent, so the variable exists afterwards with value 0.
    /// </summary>
    private static void ZeroVar(UpgradeVar vType)
    {
        uvars[vType.ToString()] = 0;
    }

    /// <summary>
    /// Keys are the enum member's name. A first increment creates the entry with amt as its value.
    /// </summary>
    public static void IncVar(UpgradeVar vType, double amt)
    {
        string key = vType.ToString();
        if (uvars.ContainsKey(key))
        {
            uvars[key] += amt;
        }
        else
        {
            uvars[key] = amt;
        }
    }

    /// <summary>
    /// An absent variable reads as 0, the same value the reset helpers write.
    /// </summary>
    public static double GetVar(UpgradeVar vType)
    {
        if (uvars.ContainsKey(UpgradeVarName(vType)))
        {
            return uvars[UpgradeVarName(vType)];
        }

        return 0;
    }

    // ================================================================================
    // ===============     private stuff    ===========================================

    // helper: UpgradeVar => vars-key
    private static Dictionary<string, double> uvars = new Dictionary<string, double>();
    /// <summary>
    /// A cache from enum value to its name, filled lazily by UpgradeVarName. It yields the same
    /// string as the ToString call that IncVar uses.
    /// </summary>
    private static Dictionary<int, string> unames = new Dictionary<int, string>();

    /// <summary>
    /// On first use the name is stored, and later calls return the cached string.
    /// </summary>
    private static string UpgradeVarName(UpgradeVar vType)
    {
        if (unames.ContainsKey((int)vType))
        {
            return unames[(int)vType];
        }
        else
        {
            unames[(int)vType] = vType.ToString();
        }
        return unames[(int)vType];
    }

    private static void ResetNonEpicVars()
    {
        // The loop runs over a copied key array, so writing values inside it does not change the
        // collection being enumerated. Only keys that already exist are zeroed.
        foreach(var key in uvars.Keys.ToArray())
        {
            if (!key.StartsWith("Epic"))
            {
                Debug.Log("Setting k:" + key + " to 0");
                uvars[key] = 0;
            }
        }
    }
    /// <summary>
    /// This mirrors ResetNonEpicVars with the prefix test inverted, so together the two cover every
    /// key exactly once.
    /// </summary>
    private static void ResetEpicVars()
    {
        foreach (var key in uvars.Keys.ToArray())
        {
            if (key.StartsWith("Epic"))
            {
                Debug.Log("Setting k:" + key + " to 0");
                uvars[key] = 0;
            }
        }
    }

    // --- Upgrade definitions ---

    private static DSO MakeItem(int tier, string id, string icon, UpgradeVar vType, int max, int dispDelta,
        double varDelta, double bcp, double eD, string title, string desc, string btn)
    {
        // Every field is stored under a short key. LoadCounts reads var and varDelta, and
        // ClearCounts reads id and t. Tier 0 marks the upgrades that ClearCounts keeps.
        DSO diso = new DSO();
        diso.Add("t", tier);
        diso.Add("id", id);
        diso.Add("icon", icon);
        diso.Add("var", vType);
        diso.Add("max", max);
        diso.Add("dispDelta", dispDelta);
        diso.Add("varDelta", varDelta);
        diso.Add("bcp", bcp);
        diso.Add("eD", eD);
        diso.Add("title", title);
        diso.Add("desc", desc);
        diso.Add("btn", btn);
        return diso;
    }

    private static List<DSO> BuildItems()
    {
        // Ids must stay unique because uCounts is keyed by id. Titles may repeat, as they do for
        // bumult and al0.
        List<DSO> list = new List<DSO>();

        // tier 1
        list.Add(MakeItem(1, "ltax0", "icon1", UpgradeVar.AllLotMult, 50, 10, 0.1, 2.13e-05, 0.05,
            "Property Tax", "Building earning increased by [amt]%", "Increase 10%"));
        // Several ids feed the same variable. CarEarnAmt gets 15 per ctax0 purchase and 35 per
        // ctax2 purchase, so counts of 2 and 1 give 65.
        list.Add(MakeItem(1, "ctax0", "icon2", UpgradeVar.CarEarnAmt, 20, 15, 15.0, 0.000157, 0.07,
            "DMV Fees", "Each car type earning  <sprite=1>[amt]/sec", "Increase by 15"));
        list.Add(MakeItem(1, "cgift0", "icon3", UpgradeVar.CarGiftMult, 10, 10, 0.1, 0.00062, 0.10735,
            "Ticket Quotas", "Car coin bonus increased by [amt]%", "Increase by 10%"));
        list.Add(MakeItem(1, "boff0", "icon4", UpgradeVar.BuildTimeOff, 5, 2, 2.0, 0.0487, 0.06,
            "Equipment Upgrades", "Construction time reduced by [amt] sec", "Decrease by 2"));
        // Each empty entry has no id, tier or var, so every loop over items has to test for keys
        // before reading them.
        list.Add(new DSO());

        // tier 2
        list.Add(MakeItem(2, "rtax0", "icon10", UpgradeVar.ResEarnMult, 50, 15, 0.15, 0.089, 0.0025,
            "Housing Tax", "Residential earning increased by [amt]%", "Increase by 15%"));
        list.Add(MakeItem(2, "stax0", "icon6", UpgradeVar.ServEarnMult, 5, 150, 1.5, 0.1155, 0.08,
            "Services Grant", "Services earning increased by [amt]%", "Increase by 150%"));
        list.Add(MakeItem(2, "ctax1", "icon7", UpgradeVar.CarEarnMult, 3, 2, 2.0, 0.1548, 0.15,
            "Toll Roads", "Car earning multiplied by [amt]x", "Increase 2x"));
        list.Add(MakeItem(2, "cgift1", "icon8", UpgradeVar.CarGiftMult, 10, 30, 0.3, 0.3323, 0.0352,
            "Ride Sharing Service", "Car coin bonus increased by [amt]%", "Increase by 30%"));
        list.Add(new DSO());

        // tier 3
        list.Add(MakeItem(3, "ctax2", "icon9", UpgradeVar.CarEarnAmt, 25, 35, 35.0, 0.002999, 0.06,
            "Autonomous Driving", "Each car type earning extra  <sprite=1>[amt]/sec", "Increase by 35"));
        list.Add(MakeItem(3, "btax0", "icon5", UpgradeVar.BusEarnMult, 50, 15, 0.15, 0.0836, 0.01,
            "Business Tax", "Business earning increased by [amt]%", "Increase by 15%"));
        // A negative varDelta lowers the variable with each purchase. Five purchases add −5 to
        // ABuild11S.
        list.Add(MakeItem(3, "ab11", "icon11", UpgradeVar.ABuild11S, 5, 1, -1.0, 0.608, 0.0942,
            "Builder Bots", "Auto construction every [amt] sec during play", "Reduce by 1"));
        list.Add(MakeItem(3, "ltax1", "icon12", UpgradeVar.LargeLotMult, 10, 75, 0.75, 0.5757, 0.05,
            "Land Use Tax", "Large lot earning increased by [amt]%", "Increase by 75%"));
        list.Add(new DSO());

        // tier 4
        list.Add(MakeItem(4, "cgift2", "icon13", UpgradeVar.CarGiftMult, 20, 15, 0.15, 4.82, 0.01,
            "Emissions Tax", "Car coin bonus increased by [amt]%", "Increase by 15%"));
        list.Add(MakeItem(4, "ltax2", "icon14", UpgradeVar.AllLotMult, 5, 100, 1.0, 2.63, 0.08,
            "Rooftop Solar", "Building earning increased by [amt]%", "Increase by 100%"));
        // A max of 1 allows a single purchase, which adds 1.0 to BuildUpgradeMult.
        list.Add(MakeItem(4, "bumult", "icon15", UpgradeVar.BuildUpgradeMult, 1, 1, 1.0, 0.0529, 1.0,
            "Building Codes", "+[amt] lvl increase each construction", "Increase by 1"));
        list.Add(MakeItem(4, "atax0", "icon16", UpgradeVar.PlaneEarnAmt, 10, 15, 15000.0, 0.06115, 0.1,
            "Airline Fees", "Each plane earning extra  <sprite=1>[amt]k/sec", "Increase by 15k"));
        list.Add(new DSO());

        // tier 5
        list.Add(MakeItem(5, "pgift0", "icon17", UpgradeVar.PlaneGiftMult, 10, 50, 0.5, 112.0, 0.009,
            "Baggage Fees", "Plane coin bonus increased by [amt]%", "Increase by 50%"));
        list.Add(MakeItem(5, "stax1", "icon18", UpgradeVar.ServEarnMult, 10, 100, 1.0, 54.65, 0.02,
            "Services Overhaul", "Services earning increased by [amt]%", "Increase by 100%"));
        list.Add(MakeItem(5, "ntax0", "icon19", UpgradeVar.BoatEarnAmt, 10, 50, 50000.0, 128.0, 0.018,
            "Dock Tax", "Each boat earning   <sprite=1>[amt]k/sec", "Increase by 50k"));
        list.Add(MakeItem(5, "botsp", "icon20", UpgradeVar.BotSpeedMult, 20, 10, 0.1, 16.4, 0.018,
            "Bot Improvements", "Increase auto build speed by [amt]%", "Increase by 10%"));
        list.Add(new DSO());

        // tier 6
        list.Add(MakeItem(6, "ngift0", "icon21", UpgradeVar.BoatGiftMult, 20, 15, 0.15, 80.0, 0.009,
            "Cargo Fees", "Boat coin bonus increased by [amt]%", "Increase by 15%"));
        list.Add(MakeItem(6, "btax1", "icon22", UpgradeVar.BusEarnMult, 10, 100, 1.0, 1645.0, 0.004,
            "Shop Local Campaign", "Business earning increased by [amt]%", "Increase by 100%"));
        list.Add(MakeItem(6, "boff1", "icon23", UpgradeVar.BuildTimeOff, 5, 2, 2.0, 16.86, 0.0942,
            "Sub-Contracting", "Construction time reduced by [amt] sec", "Decrease by 2"));
        list.Add(MakeItem(6, "rtax1", "icon24", UpgradeVar.ResEarnMult, 50, 20, 0.2, 6.25, 0.01,
            "Rental Tax", "Residential earning increased by [amt]%", "Increase by 20%"));
        list.Add(new DSO());

        // tier 7
        list.Add(MakeItem(7, "ple1", "icon25", UpgradeVar.PowerEarnAmt, 1, 1, 1000000.0, 14.48, 0.5,
            "Clean Energy Credits", "Earning [amt]M per windmill", "Increase by 1M"));
        list.Add(MakeItem(7, "vtax0", "icon26", UpgradeVar.VehicleEarnMult, 20, 15, 0.15, 1994.0, 0.004,
            "Transportation Study", "Increase transportation earning by [amt]%", "Increase by 15%"));
        list.Add(MakeItem(7, "boff2", "icon27", UpgradeVar.BuildTimeOff, 10, 2, 2.0, 5280.0, 0.01,
            "Red Tape Reduction", "Construction time reduced by [amt] sec", "Decrease by 2"));
        // This shares its title with bumult but feeds AddLotLvl under its own id.
        list.Add(MakeItem(7, "al0", "icon28", UpgradeVar.AddLotLvl, 10, 1, 1.0, 13740.0, 0.008,
            "Building Codes", "All building lvls increased by [amt]", "Increase by 1"));
        list.Add(new DSO());

        // tier 8
        list.Add(MakeItem(8, "pcst0", "icon29", UpgradeVar.PowerLotMult, 15, 20, 0.2, 1.174, 0.06,
            "Line Upgrades", "Power earning per lot increased by [amt]%", "Increase by 20%"));
        list.Add(MakeItem(8, "ltax4", "icon30", UpgradeVar.AllLotMult, 50, 10, 0.1, 714.0, 0.005,
            "Land Tax", "Building earning increased by [amt]%", "Increase by 10%"));
        list.Add(MakeItem(8, "atax1", "icon31", UpgradeVar.PlaneEarnAmt, 10, 500, 500000.0, 95000.0, 0.006,
            "International Airport", "Each plane earning extra  <sprite=1>[amt]k/sec", "Increase by 0.5M"));
        // varDelta is 1000 per purchase, so the highest count of 3 gives PopEarnAmt 3000.
        list.Add(MakeItem(8, "ptax0", "icon32", UpgradeVar.PopEarnAmt, 3, 1, 1000.0, 1.203e+06, 0.005,
            "Income Tax", "Each bitizen earning  <sprite=1>[amt]k/sec", "Increase by 1000"));

        // epic upgrades (tier 0)
        list.Add(MakeItem(0, "ebmult", "icon34", UpgradeVar.EpicBankCapMult, 10, 25, 0.25, 1e-05, 0.1474,
            "Day Trading", "Bank savings time increased [amt]%", "Increase by 25%"));
        // All tier-0 entries use Epic-named variables, which is what lets ResetNonEpicVars skip
        // them.
        list.Add(MakeItem(0, "eccrate", "icon35", UpgradeVar.EpicCarCoinRate, 10, 2, 2.0, 0.0001903, 0.03,
            "Road to Riches", "Car bonus spawn times reduced by [amt] sec", "Reduce by 2"));
        list.Add(MakeItem(0, "epmult", "icon36", UpgradeVar.EpicPowerLotMult, 10, 20, 0.2, 9.71e-05, 0.075,
            "Smart Grid", "Power earning per building increased by [amt]%", "Increase by 20%"));
        // Cost multipliers fall by 0.05 per purchase. A count of 4 gives EpicCarCostMult −0.2, and
        // the max of 10 gives −0.5.
        list.Add(MakeItem(0, "ecarcost", "icon33", UpgradeVar.EpicCarCostMult, 10, 5, -0.05, 4e-06, 0.1305,
            "Auto Sale", "Car cost reduced by [amt]%", "Reduce by 5%"));
        list.Add(MakeItem(0, "eacost", "icon37", UpgradeVar.EpicPlaneCostMult, 10, 5, -0.05, 8e-06, 0.1305,
            "Aerospace Research", "Plane cost reduced by [amt]%", "Reduce by 5%"));
        list.Add(MakeItem(0, "ebcost", "icon44", UpgradeVar.EpicBoatCostMult, 10, 5, -0.05, 3e-05, 0.1305,
            "Dry Dock", "Boat cost reduced by [amt]%", "Reduce by 5%"));
        list.Add(MakeItem(0, "edtamt", "icon38", UpgradeVar.EpicDTAmt, 5, 5, 5.0, 0.0005, 0.05,
            "Atomic Timekeeping", "Double Time duration increased by [amt]m", "Increase by 5m"));
        list.Add(MakeItem(0, "eirate", "icon39", UpgradeVar.EpicIEMult, 10, 1, 1.0, 0.00031, 0.1305,
            "Market Gains", "Bank saving rate increased [amt]%", "Increase by 1%"));
        list.Add(MakeItem(0, "eLCC", "icon40", UpgradeVar.EpicLCC, 5, 10, 1.0, 7e-05, 0.08,
            "Meter Maids", "Large Car Bonus chance increased by [amt]%", "Increase by 10%"));
        list.Add(MakeItem(0, "eLPC", "icon41", UpgradeVar.EpicLPC, 5, 10, 1.0, 0.0002, 0.08,
            "Auto Pilot", "Large Plane Bonus chance increased by [amt]%", "Increase by 10%"));
        list.Add(MakeItem(0, "eLBC", "icon42", UpgradeVar.EpicLBC, 5, 10, 1.0, 0.0004, 0.08,
            "Sunken Treasure", "Large Boat Bonus chance increased by [amt]%", "Increase by 10%"));
        list.Add(MakeItem(0, "eKB", "icon43", UpgradeVar.EpicKeyBonus, 5, 10, 0.1, 0.0008, 0.08,
            "Keeper of Keys", "Earning additional +[amt]%  <sprite=5>", "Increase by 10%"));
        list.Add(MakeItem(0, "eLCM", "icon45", UpgradeVar.EpicLotCostMult, 10, 5, -0.05, 0.00042, 0.06,
            "Real Estate License", "Lot purchase cost reduced [amt]%", "Reduce by 5%"));

        // Tier 8 has no trailing empty entry, so the tier-0 upgrades follow its last item
        // directly.
        return list;
    }
}
