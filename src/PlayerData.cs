using System;
using System.Collections.Generic;
using com.obrerio.miner.pbm;

/// <summary>
/// One dwarf's name, flag and worn props in a match. wearDic holds every PropType; 0 is the
/// default model.
/// </summary>
public class PlayerData
{
    public Dictionary<PropType, int> wearDic = new Dictionary<PropType, int>();
    public string roleName = string.Empty;
    public string country = string.Empty;

    public PlayerData()
    {
        foreach (PropType type in Enum.GetValues(typeof(PropType)))
        {
            wearDic[type] = 0;
        }
    }
}
