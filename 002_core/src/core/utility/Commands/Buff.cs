/*
 * Offline-only console commands that add or remove a buff on a unit. They are registered under
 * their method names because the class has no Execute. A zero ID means the current hero.
 */
using core.buff;
using core.unit;
using GameCore;

namespace core.utility.Commands
{
    public class Buff
    {
        public static bool AddBuff(ushort buffID, ushort level = 1, uint targetID = 0, uint casterID = 0)
        {
            // avoid cheat in online mode
            if (CSingletonCore.Instance().Core.Scene.IsOfflineScene)
            {
                // A nonzero targetID is looked up in the scene. If no unit matches, nothing is
                // changed, yet the command still returns true.
                var target = targetID == 0 ? CCore.Core.Account.CurHero : CCore.Core.Scene.GetUnit(targetID);
                var caster = casterID == 0 ? CCore.Core.Account.CurHero.UnitID : casterID;
                if (target != null)
                {
                    var list = target.GetComponent(EUnitComponentType.BuffList) as BuffList;
                    // The buff is always recorded with source Other and a final argument of 0.
                    // caster is a unit ID, not a unit.
                    list.AddBuff(buffID, level, caster, EBuffSource.Other, 0);
                }
                return true;
            }
            return false;
        }

        public static bool RemoveBuff(ushort buffID, uint targetID = 0)
        {
            // avoid cheat in online mode
            if (CSingletonCore.Instance().Core.Scene.IsOfflineScene)
            {
                var target = targetID == 0 ? CCore.Core.Account.CurHero : CCore.Core.Scene.GetUnit(targetID);
                if (target != null)
                {
                    var list = target.GetComponent(EUnitComponentType.BuffList) as BuffList;
                    list.RemoveBuffID(buffID);
                }
                // true only reports that the scene was offline, not that a buff was found or
                // removed.
                return true;
            }
            return false;
        }
    }
}
