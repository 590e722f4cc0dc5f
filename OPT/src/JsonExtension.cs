/*
 * Converts data-contract objects to and from JSON text with DataContractJsonSerializer, using
 * UTF-8 in both directions.
 */
using System;
using System.Runtime.Serialization.Json;
using System.Text;
using System.IO;

namespace OPT
{
    /// <summary>
    /// 序列化扩展方法
    /// </summary>
    public static class JSonExtension
    {
        /// <summary>
        /// 将对象转化为JSon
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static String ToJason(this JSonObject json)
        {
            // Uses the runtime type, so members of a derived class are written, not only those of
            // JSonObject; a null argument throws here.
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(json.GetType());
            using (MemoryStream ms = new MemoryStream())
            {
                serializer.WriteObject(ms, json);
                byte[] buffer = new byte[ms.Length];
                ms.Position = 0;
                ms.Read(buffer, 0, (int)ms.Length);
                return Encoding.UTF8.GetString(buffer);
            }
        }

        /// <summary>
        /// 读取JSon对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="json"></param>
        /// <returns></returns>
        public static T FromJason<T>(this String json) where T : JSonObject
        {
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                // Uses T, not the text, to pick the type, so T must match the shape that was
                // written; malformed text makes ReadObject throw.
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
                return (T)serializer.ReadObject(ms);
            }
        }
    }
}
