// Stand-in for the Android device behind Unity's AndroidJavaClass and AndroidJavaObject: each
// constructor, call and static field read is written to the log, and stand-in objects are handed back.
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        string name;

        AndroidJavaObject()
        {
        }

        public AndroidJavaObject(string className, params object[] args)
        {
            name = className;
            Debug.Log("Android: new " + className + Arguments(args));
        }

        public void Call(string methodName, params object[] args) => Debug.Log("Android: " + name + "." + methodName + Arguments(args));

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return Result<T>(name + "." + methodName);
        }

        public T CallStatic<T>(string methodName, params object[] args) => Call<T>(methodName, args);

        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("Android: " + name + "." + fieldName);
            return Result<T>(name + "." + fieldName);
        }

        /// <summary>
        /// Where Unity returns the Java method's or field's real value, this stub returns the
        /// dotted call name for a string, and otherwise a new object bearing that name.
        /// </summary>
        static T Result<T>(string name) => (T)(typeof(T) == typeof(string) ? name : (object)new AndroidJavaObject { name = name });

        static string Arguments(object[] args) => "(" + string.Join(", ", args.Select(arg => arg is string ? "\"" + arg + "\"" : arg)) + ")";

        public override string ToString() => name;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
