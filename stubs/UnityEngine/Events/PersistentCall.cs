// Stands in for Unity's PersistentCall: a listener set in the inspector (target, method, fixed argument).
using System;
using System.Reflection;

namespace UnityEngine.Events
{
    [Serializable]
    internal class PersistentCall
    {
        // Serialized, so Instantiate points the copy's target and argument into the copy.
        public Object target;
        public string methodName;
        public int mode;                // 0 no argument, 1 Object, 2 int, 3 float, 4 string, 5 bool
        public Object objectArgument;
        public int intArgument;
        public float floatArgument;
        public string stringArgument;
        public bool boolArgument;

        public void SetArgument(object argument)
        {
            switch (argument)
            {
                case null: mode = 0; break;
                case Object o: mode = 1; objectArgument = o; break;
                case int i: mode = 2; intArgument = i; break;
                case float f: mode = 3; floatArgument = f; break;
                case string s: mode = 4; stringArgument = s; break;
                case bool b: mode = 5; boolArgument = b; break;
                default: throw new ArgumentException("A persistent listener takes an Object, int, float, string or bool argument.");
            }
        }

        public void Invoke()
        {
            // A destroyed target is skipped, as in Unity.
            if (target == null)
            {
                return;
            }
            object[] args = mode == 0 ? new object[0] : new object[] { Argument() };
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name == methodName && Fits(m.GetParameters()))
                    {
                        m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
                        return;
                    }
                }
            }
            // Unity does not throw when the method is not found; it skips that call.
            throw new MissingMethodException(target.GetType().Name, methodName);
        }

        private object Argument()
        {
            switch (mode)
            {
                case 1: return objectArgument;
                case 2: return intArgument;
                case 3: return floatArgument;
                case 4: return stringArgument;
                default: return boolArgument;
            }
        }

        private bool Fits(ParameterInfo[] parameters)
        {
            // Mode 0 fits only a method with no parameters, while Unity can also hand a persistent
            // listener the event's own argument.
            if (mode == 0 || parameters.Length != 1)
            {
                return mode == 0 && parameters.Length == 0;
            }
            Type p = parameters[0].ParameterType;
            switch (mode)
            {
                case 1: return typeof(Object).IsAssignableFrom(p) && (objectArgument == null || p.IsInstanceOfType(objectArgument));
                case 2: return p == typeof(int);
                case 3: return p == typeof(float);
                case 4: return p == typeof(string);
                default: return p == typeof(bool);
            }
        }
    }
}
