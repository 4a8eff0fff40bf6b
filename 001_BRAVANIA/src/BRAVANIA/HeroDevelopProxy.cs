/*
 * Copies the equipment entries of one hero, found by ID in the current account, into a new list of
 * part-to-equipment pairs.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCore;

namespace BRAVANIA
{
    public sealed class HeroDevelopProxy
    {
        public HeroDevelopProxy()
        {
        }

        public static List<KeyValuePair<EEquipPart, EquipData>> GetEquipData(int iHeroID)
        {
            CAccount core = CSingletonCore.Instance().Core.GetAccount();
            // The int ID is cast to uint, so a negative ID wraps to a large unsigned value.
            HeroInfo oHero = core.GetSingleHero((uint)iHeroID);
            // Because the list is new, callers can add or remove entries without changing the
            // hero's own equipment collection.
            List<KeyValuePair<EEquipPart, EquipData>> mapEquipPart = new List<KeyValuePair<EEquipPart, EquipData>>();
            foreach (KeyValuePair<EEquipPart, EquipData> oData in oHero.m_oEquipInfo)
            {
                mapEquipPart.Add(oData);
            }
            return mapEquipPart;
        }
    }
}
