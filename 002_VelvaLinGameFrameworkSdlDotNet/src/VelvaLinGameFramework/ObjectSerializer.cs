using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace VelvaLin.GameFramework {
    public static class ObjectSerializer<T> {

        public static void Save(Stream stream, T obj) {
            new BinaryFormatter().Serialize(stream, obj);
        }

        public static T Load(Stream stream) {
            return (T)new BinaryFormatter().Deserialize(stream);
        }

    }

}
