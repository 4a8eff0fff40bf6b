/*
 * Holds a loaded Unity object with an async-loading flag and a duration.
 */
using System;
using UnityEngine;

namespace BRAVANIA
{
    public class ResObjRef
    {
        public UnityEngine.Object ResObj;
        public bool IsLoading; //是否正在异步加载
        public float Duration;
    }
}
