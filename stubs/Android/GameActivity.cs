// Stands in for the game's Android activity (Java, not in this source) and the login/payment SDK
// behind it, as reached through UnityPlayer.currentActivity by BRAVANIA.PaymentPlugin and
// BRAVANIA.Client. It answers plainly:
//   GetPlatformArg   -> "" (fewer than 3 parts: the game keeps its defaults)
//   GetUserIdentity, GetAccountToken -> ""
//   GetNetworkStatus -> 0 (the game falls back to Unity's reachability)
//   OnLogin, OnLogout, SubmitUserInfoOn*  -> nothing
//   ShowAlert(title, desc, callbackMethod) -> recorded in Alerts; nobody clicks
//   PaymentSDKPay(...)  -> recorded in Orders; the SDK stand-in never reports a payment: orders
//                         stay unpaid
//   Unzip(path)         -> nothing (the game's resources are already in place here)
// The SDK's answers reach the game through UnitySendMessage(objectName, method, message), as the
// Java side does; only a caller of its own (a test) may use it to report a click or a payment.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AndroidBridge
{
    public static class GameActivity
    {
        public sealed class Call
        {
            public readonly string Method;
            public readonly object[] Args;

            public Call(string method, object[] args)
            {
                Method = method;
                Args = args;
            }

            public override string ToString()
            {
                return Method + "(" + string.Join(", ", Array.ConvertAll(Args, a => a == null ? "null" : a.ToString())) + ")";
            }
        }

        private static readonly object s_lock = new object();
        private static readonly List<Call> s_orders = new List<Call>();
        private static readonly List<Call> s_alerts = new List<Call>();

        /// <summary>PaymentSDKPay calls: (fen, order serial, product name, count, user, role, product id, fen, "1").</summary>
        public static List<Call> Orders
        {
            get { lock (s_lock) return new List<Call>(s_orders); }
        }

        /// <summary>ShowAlert calls: (title, text, callback method name).</summary>
        public static List<Call> Alerts
        {
            get { lock (s_lock) return new List<Call>(s_alerts); }
        }

        public static void Reset()
        {
            lock (s_lock)
            {
                s_orders.Clear();
                s_alerts.Clear();
            }
        }

        internal static object Invoke(string method, object[] args)
        {
            Call call = new Call(method, (object[])args.Clone());
            switch (method)
            {
                case "GetPlatformArg":
                case "GetUserIdentity":
                case "GetAccountToken":
                    return string.Empty;
                case "GetNetworkStatus":
                    return 0;
                case "OnLogin":
                case "OnLogout":
                case "SubmitUserInfoOnLoginGame":
                case "SubmitUserInfoOnCreatRole":
                case "SubmitUserInfoOnRoleLvChange":
                case "Unzip":
                    return null;
                case "ShowAlert":
                    lock (s_lock)
                        s_alerts.Add(call);
                    return null;
                case "PaymentSDKPay":
                    lock (s_lock)
                        s_orders.Add(call);
                    return null;
                default:
                    throw new AndroidJavaException(string.Format("java.lang.NoSuchMethodError: no method {0} in the activity", method));
            }
        }

        /// <summary>
        /// What the Java side calls to answer: the method of that name on the named object's
        /// scripts gets the message (Unity's UnitySendMessage).
        /// </summary>
        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            GameObject go = GameObject.Find(gameObjectName);
            if (go == null)
            {
                Debug.LogWarning(string.Format("UnitySendMessage: object {0} not found", gameObjectName));
                return;
            }
            go.SendMessage(methodName, message);
        }
    }
}
