// Stand-in for Unity's Java bridge to the phone's services: every call is logged and answers a default (a payment: unpaid).
using System.Collections;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private protected string mName;
        private protected AndroidJavaObject() { }
        public AndroidJavaObject(string className, params object[] args) { mName = className; Log("new " + className, args); }
        public void Call(string methodName, params object[] args) => Log(mName + "." + methodName, args);
        public T Call<T>(string methodName, params object[] args) { Log(mName + "." + methodName, args); return Answer<T>(methodName); }
        public void CallStatic(string methodName, params object[] args)
        {
            Log(mName + "." + methodName, args);
            if (methodName == "PayWeChat" && GameObject.Find("ShopManager") is GameObject shop) shop.GetComponent<MonoBehaviour>().StartCoroutine(PayAnswer(shop));
        }

        // Billing: a payment answers unpaid ("-1") on the next frame, as the Java side does (UnitySendMessage); only tests set Paid.
        public static bool Paid;
        private static IEnumerator PayAnswer(GameObject shop) { yield return null; shop.SendMessage("OnPaymentCallback", Paid ? "0" : "-1"); }
        public T CallStatic<T>(string methodName, params object[] args) { Log(mName + "." + methodName, args); return Answer<T>(methodName); }
        public T GetStatic<T>(string fieldName) => Answer<T>(fieldName);
        public void SetStatic<T>(string fieldName, T val) => Engine.Log("java: " + mName + "." + fieldName + " = " + val);
        public override string ToString() => mName;

        private static void Log(string what, object[] args) => Engine.Log("java: " + what + "(" + string.Join(", ", args) + ")");

        // An object answer is a new Java object named after the member that gave it, so chained calls work.
        private T Answer<T>(string member) =>
            typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject { mName = mName + "." + member } : default;
    }

    public sealed class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { mName = className; }
    }
}
