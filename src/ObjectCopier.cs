/*
 * Deep-copies a value by serializing it with BinaryFormatter into memory and reading it back.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public static class ObjectCopier
{
    public static T CloneS<T>(T source)
    {
        // The check is on the static type T, so it runs before the null check and throws even for
        // a null source.
        if (!typeof(T).IsSerializable)
        {
            throw new ArgumentException("The type must be serializable.", "source");
        }
        if (object.ReferenceEquals(source, null))
        {
            return default(T);
        }
        BinaryFormatter formatter = new BinaryFormatter();
        Stream stream = new MemoryStream();
        using (stream)
        {
            formatter.Serialize(stream, source);
            stream.Seek(0, SeekOrigin.Begin);
            return (T)formatter.Deserialize(stream);
        }
    }
}
