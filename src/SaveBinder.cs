using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

/// <summary>
/// Lets a save file name only the game's own types, plain values, and the lists and dictionaries
/// that hold them; any other type in the file stops the load before it is built.
/// </summary>
public class SaveBinder : SerializationBinder {
    private static readonly Type[] collections = {
        typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>),
        EqualityComparer<int>.Default.GetType().GetGenericTypeDefinition()
    };

    public override Type BindToType(string assemblyName, string typeName) {
        Type type = Type.GetType(typeName + ", " + assemblyName);
        if (type == null || !IsAllowed(type)) {
            throw new SerializationException("A save may not hold " + typeName);
        }
        return type;
    }

    private static bool IsAllowed(Type type) {
        if (type.IsArray) {
            return IsAllowed(type.GetElementType());
        }
        if (type.IsGenericType) {
            foreach (Type argument in type.GetGenericArguments()) {
                if (!IsAllowed(argument)) {
                    return false;
                }
            }
            return Array.IndexOf(collections, type.GetGenericTypeDefinition()) >= 0;
        }
        return type.IsPrimitive || type == typeof(DateTime) || type.Assembly == typeof(SaveBinder).Assembly;
    }
}
