/*
 * Saves an object of type T to a stream with BinaryFormatter and loads one back. On load, a fresh
 * binder first gathers T, the element types of arrays, and the declared type of each serializable
 * field along the base-type chain, recursively. BindToType then resolves each type name the stream
 * names and throws SerializationException for any type outside that set, so a stream holding an
 * unrelated type fails before it is built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace VelvaLin.GameFramework {
    public static class ObjectSerializer<T> {

        public static void Save(Stream stream, T obj) {
            new BinaryFormatter().Serialize(stream, obj);
        }

        public static T Load(Stream stream) {
            return (T)new BinaryFormatter() { Binder = new TypeBinder() }.Deserialize(stream);
        }

        // Binds only T and the types that its fields hold, so that a stream builds no other type.
        private class TypeBinder : SerializationBinder {

            private HashSet<Type> types = new HashSet<Type>();

            public TypeBinder() {
                Add(typeof(T));
            }

            public override Type BindToType(string assemblyName, string typeName) {
                // Type.GetType gives null for a name it cannot resolve, and that case throws the
                // same exception as a type outside the set.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !this.types.Contains(type)) {
                    throw new SerializationException(string.Format("{0} is not a part of {1}.", typeName, typeof(T)));
                }
                return type;
            }

            private void Add(Type type) {
                // HashSet.Add returns false for a type already seen, which stops the recursion on
                // types that reach themselves, such as a field holding its own type.
                if (!this.types.Add(type)) return;
                if (type.HasElementType) Add(type.GetElementType());
                for (Type declaringType = type; declaringType != null; declaringType = declaringType.BaseType) {
                    foreach (FieldInfo field in declaringType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        if (!field.IsNotSerialized) Add(field.FieldType);
                    }
                }
            }

        }

    }

}
