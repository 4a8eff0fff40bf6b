/*
 * Holds the animation IDs for one role, one int per state. As a struct it is copied whenever it is
 * returned, and its default value has every ID at 0.
 */
using UnityEngine;

namespace BRAVANIA.Data
{
    public struct RoleAniItem     
    {
        public int RoleID; 
        public int Idle; 
        public int Run;
        public int Roll;
        public int SmallJump;
        public int Enter;
        public int Enter2;
        public int Enter3;
        public int Exit; 
        public int Hurt; 
        public int HitDown; 
        public int HitFly; 
        public int HitFloat;
        public int Dead;
        public int DeadFly;
        public int Win;
        public int Invisible;
    }
}
