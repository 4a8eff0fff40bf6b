/*
 * Display settings for a role, keyed by ID. ActionList and AudioList are parallel, so index i in
 * each describes the same action slot.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BRAVANIA.Data
{
    public class DisplayActionItem
    {
        public int ID;
        public GameObject DisplayResource;

        public string DefaultAction;
        public float RotateAngle;
        public float Scale;
        public Vector3 WeaponPosition;
        public Vector3 WeaponRotation;
        public float WeaponScale;
        public List<string> ActionList;
        public List<string> AudioList;
    }
}
