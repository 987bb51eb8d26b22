// Stand-in for the Android Java side the game reaches through AndroidJavaClass: the device's network state,
// the SIM query and the billing plug-in. Billing answers unpaid: doBilling sends "DoCancel" to the
// BillingManager object a frame later, as the Java side's UnitySendMessage would; only a test's own call to
// PayNextBillingForTest makes the next one answer "DoSuccess". Its other calls answer plain values from
// Settings. Not the plug-in's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaClass : IDisposable
    {
        /// <summary>Host: what the Java calls answer, by "class.method".</summary>
        public static readonly Dictionary<string, object> Settings = new Dictionary<string, object>
        {
            { "com.evlero.Common.CommonUtil.isNetworkConnected", true },
            { "com.mogoomobile.Common.CommonUtil.getIMSI", null },
            { "com.evlero.billing.BillingManager.isMoreGame", false },
            { "com.evlero.billing.BillingManager.isMuteGame", false },
            { "com.evlero.billing.BillingManager.muteGame", false },
            { "com.evlero.billing.BillingManager.vesionCode", "1.0" },
            { "com.evlero.billing.BillingManager.titleName", "Motor" },
        };

        static bool payNext;

        /// <summary>Tests only: the next doBilling answers paid.</summary>
        public static void PayNextBillingForTest() { payNext = true; }

        /// <summary>Host: the device's network state (connected by default).</summary>
        public static bool NetworkConnected
        {
            get { return (bool)Settings["com.evlero.Common.CommonUtil.isNetworkConnected"]; }
            set { Settings["com.evlero.Common.CommonUtil.isNetworkConnected"] = value; }
        }

        readonly string className;

        public AndroidJavaClass(string className) { this.className = className; }

        public void CallStatic(string method, params object[] args)
        {
            if (className != "com.evlero.billing.BillingManager") return;
            if (method == "doBilling")
            {
                string answer = payNext ? "DoSuccess" : "DoCancel";
                payNext = false;
                Scene.Post(() => UnitySendMessage("BillingManager", answer));
            }
            else if (method == "exitGame") Scene.Post(() => UnitySendMessage("BillingManager", "DoExit"));
        }

        public T CallStatic<T>(string method, params object[] args)
        {
            object value;
            Settings.TryGetValue(className + "." + method, out value);
            return value is T t ? t : default(T);
        }

        static void UnitySendMessage(string objectName, string method)
        {
            GameObject target = GameObject.Find(objectName);
            if (target) target.SendMessage(method);
        }

        public void Dispose() { }
    }
}
