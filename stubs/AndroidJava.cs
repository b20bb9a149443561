// Stand-in for Unity's Java bridge. A Java class is looked up by its full name among the stand-ins in
// this assembly (see PelvomexUnityManager.cs and UnityPlayer.cs); a static call reaches the static
// method of that name whose parameters fit the arguments' types, as a JNI signature would. A class,
// method or field that isn't there throws, as the real bridge does.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A reference to a Java object.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        internal readonly object instance;

        internal AndroidJavaObject(object instance)
        {
            this.instance = instance;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A reference to a Java class, for its static members.
    /// </summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly Type javaClass;

        public AndroidJavaClass(string className) : base(null)
        {
            javaClass = typeof(AndroidJavaClass).Assembly.GetType(className)
                ?? throw new TypeLoadException("java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)Invoke(methodName, args);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            FieldInfo field = javaClass.GetField(fieldName, BindingFlags.Public | BindingFlags.Static)
                ?? throw new MissingFieldException(javaClass.FullName, fieldName);
            object value = field.GetValue(null);
            if (typeof(FieldType) == typeof(AndroidJavaObject))
                return (FieldType)(object)new AndroidJavaObject(value);
            return (FieldType)value;
        }

        object Invoke(string methodName, object[] args)
        {
            // A wrapped Java object is passed on as the object itself.
            object[] javaArgs = args.Select(arg => arg is AndroidJavaObject javaObject ? javaObject.instance : arg).ToArray();
            foreach (MethodInfo method in javaClass.GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (method.Name == methodName && parameters.Length == javaArgs.Length
                    && parameters.Select((parameter, i) => javaArgs[i] == null ? !parameter.ParameterType.IsValueType
                        : parameter.ParameterType.IsInstanceOfType(javaArgs[i])).All(fits => fits))
                    return method.Invoke(null, javaArgs);
            }
            throw new MissingMethodException("java.lang.NoSuchMethodError: " + javaClass.FullName + "." + methodName);
        }
    }
}
