/*
 * Plain holder that pairs a Unity object with a loading flag and a duration, with no behaviour of
 * its own.
 */
using UnityEngine;

namespace BRAVANIA
{
    public class ResObjRef
    {
        public Object ResObj = null;
        public bool IsLoading = false;
        public float Duration;
    }
}
