/*
 * Serializes objects to, and reads them back from, files, streams, text and XML readers and
 * writers, strings and byte arrays. XML uses XmlSerializer for the runtime type of the passed
 * object; binary uses BinaryFormatter. The path, string and byte variants create a stream, pass it
 * to the matching overload, then close it. No exception escapes: on failure Load returns null,
 * Unload returns false, UnloadToString returns an empty string and UnloadToBytes returns null, so
 * callers cannot tell which step failed.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Data;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Serialization;

namespace GALTAVO.Framework.DataAccess
{
    public sealed class XmlObject
    {
        #region Constructors
        private XmlObject() { }
        #endregion

        #region Load
        /// <summary>
        /// A file that cannot be opened leaves oStream null. The inner Load then fails and returns
        /// null, and the failed Close on null is swallowed.
        /// </summary>
        public static object Load(object oObject, string sFilePath, SerializationFormat oFormat)
        {
            FileStream oStream = null;
            try { oStream = new FileStream(sFilePath, FileMode.Open, FileAccess.Read); }
            catch { }
            object oValue = Load(oObject, oStream, oFormat);
            try { oStream.Close(); } catch { }
            return oValue;
        }

        public static object Load(object oObject, string sFilePath)
        { return Load(oObject, sFilePath, SerializationFormat.Xml); }

        /// <summary>
        /// For XML, oObject only supplies the type to deserialize. For binary it is not consulted,
        /// and the type information stored in the stream decides what is returned. The caller casts
        /// the result.
        /// </summary>
        public static object Load(object oObject, Stream oStream, SerializationFormat oFormat)
        {
            try
            {
                if (oFormat.Equals(SerializationFormat.Binary))
                { return new BinaryFormatter().Deserialize(oStream); }
                else
                { return new XmlSerializer(oObject.GetType()).Deserialize(oStream); }
            }
            catch { return null; }
        }

        public static object Load(object oObject, Stream oStream)
        { return Load(oObject, oStream, SerializationFormat.Xml); }

        /// <summary>
        /// XML only; text readers have no binary form here.
        /// </summary>
        public static object Load(object oObject, TextReader oReader)
        {
            try { return new XmlSerializer(oObject.GetType()).Deserialize(oReader); }
            catch { return null; }
        }

        public static object Load(object oObject, XmlReader oReader)
        {
            try { return new XmlSerializer(oObject.GetType()).Deserialize(oReader); }
            catch { return null; }
        }

        /// <summary>
        /// A StringReader selects the TextReader overload, so strings are always read as XML.
        /// </summary>
        public static object LoadFromString(object oObject, string sString)
        {
            StringReader oStream = null;
            try { oStream = new StringReader(sString); }
            catch { }
            object oValue = Load(oObject, oStream);
            try { oStream.Close(); } catch { }
            return oValue;
        }

        /// <summary>
        /// Byte arrays are always read in binary format, matching UnloadToBytes.
        /// </summary>
        public static object LoadFromBytes(object oObject, byte[] oByteArray)
        {
            MemoryStream oStream = null;
            try { oStream = new MemoryStream(oByteArray); }
            catch { }
            object oValue = Load(oObject, oStream, SerializationFormat.Binary);
            try { oStream.Close(); } catch { }
            return oValue;
        }
        #endregion

        #region Unload
        /// <summary>
        /// FileMode.Create creates the file or empties an existing one before serialization starts,
        /// whether or not serialization then succeeds.
        /// </summary>
        public static bool Unload(object oObject, string sFilePath, SerializationFormat oFormat)
        {
            FileStream oStream = null;
            try { oStream = new FileStream(sFilePath, FileMode.Create, FileAccess.Write); }
            catch { }
            bool bSuccess = Unload(oObject, oStream, oFormat);
            try { oStream.Close(); } catch { }
            return bSuccess;
        }

        public static bool Unload(object oObject, string sFilePath)
        { return Unload(oObject, sFilePath, SerializationFormat.Xml); }

        /// <summary>
        /// Returns true only when the serializer completes; the stream is left open for the caller.
        /// </summary>
        public static bool Unload(object oObject, Stream oStream, SerializationFormat oFormat)
        {
            try
            {
                if (oFormat.Equals(SerializationFormat.Binary))
                { new BinaryFormatter().Serialize(oStream, oObject); }
                else
                { new XmlSerializer(oObject.GetType()).Serialize(oStream, oObject); }
                return true;
            }
            catch { return false; }
        }

        public static bool Unload(object oObject, Stream oStream)
        { return Unload(oObject, oStream, SerializationFormat.Xml); }

        public static bool Unload(object oObject, TextWriter oWriter)
        {
            try { new XmlSerializer(oObject.GetType()).Serialize(oWriter, oObject); return true; }
            catch { return false; }
        }

        public static bool Unload(object oObject, XmlWriter oXmlWriter)
        {
            try { new XmlSerializer(oObject.GetType()).Serialize(oXmlWriter, oObject); return true; }
            catch { return false; }
        }

        /// <summary>
        /// Serializes as XML through the TextWriter overload and returns the text the writer
        /// accumulated.
        /// </summary>
        public static string UnloadToString(object oObject)
        {
            try
            {
                StringWriter    oWriter = new StringWriter(); Unload(oObject, oWriter); string sXml = oWriter.ToString();
                                oWriter.Close();
                return sXml;
            }
            catch { return ""; }
        }

        /// <summary>
        /// Uses binary format; returns null when Unload reports failure, otherwise the full
        /// contents of the memory stream.
        /// </summary>
        public static byte[] UnloadToBytes(object oObject)
        {
            try
            {
                MemoryStream    oStream = new MemoryStream(); if (!Unload(oObject, oStream, SerializationFormat.Binary)) { oStream.Close(); return null; } byte[] oByteArray = oStream.ToArray();
                                oStream.Close();
                return oByteArray;
            }
            catch { return null; }
        }
        #endregion
    }
}
