#region █ GLOBAL USING DIRECTIVES ██████████████████████████████████████████████████████████████████████████████████████████

using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Serialization;

#endregion

namespace GALTAVO.Framework.DataAccess
{
  #region ████████████████████████████████████████████████████████████████████████████████████████████████████████████████████

  public sealed class XmlObject
  {
    #region ►Constructor

    private XmlObject()
    {
    }

    #endregion

    #region ►File Functionalities

    public static object Load(object oObject, string sFilePath, SerializationFormat oFormat)
    {
      // Open a file stream from the specified file path.
      FileStream oStream = null;
      try { oStream = new FileStream(sFilePath, FileMode.Open, FileAccess.Read); }
      catch { }

      // Rehydrate the file stream into target object using the specified serialization format.
      object oTarget = Load(oObject, oStream, oFormat);

      // Close the file stream resource.
      try { oStream.Close(); }
      catch { }

      // Return the taget object.
      return oTarget;
    }

    public static object Load(object oObject, string sFilePath)
    {
      // Rehydrate the file into target object using the XML formatting.
      return Load(oObject, sFilePath, SerializationFormat.Xml);
    }

    #endregion

    #region ►Stream Functionalities

    public static object Load(object oObject, Stream oStream, SerializationFormat oFormat)
    {
      // Rehydrate the file stream into target object using the specified serialization format.
      try
      {
        // Check if the serialization format is binary.
        if (oFormat.Equals(SerializationFormat.Binary))
        {
          // Obtain the binary formatter.
          BinaryFormatter oFormatter = new BinaryFormatter();

          // Obtain the object from binary stream.
          return oFormatter.Deserialize(oStream);
        }

        // Obtain the XML serializer for the target object type.
        XmlSerializer oSerializer = new XmlSerializer(oObject.GetType());

        // Obtain the object from XML stream.
        return oSerializer.Deserialize(oStream);
      }
      catch
      {
        return null;
      }
    }

    public static object Load(object oObject, Stream oStream)
    {
      // Rehydrate the file stream into target object using the XML formatting.
      return Load(oObject, oStream, SerializationFormat.Xml);
    }

    #endregion

    #region ►TextReader Functionalities

    public static object Load(object oObject, TextReader oReader)
    {
      // Rehydrate the text reader into target object using the XML formatting.
      try
      {
        // Obtain the XML serializer for the target object type.
        XmlSerializer oSerializer = new XmlSerializer(oObject.GetType());

        // Obtain the object from text.
        return oSerializer.Deserialize(oReader);
      }
      catch
      {
        return null;
      }
    }

    public static object Load(object oObject, XmlReader oReader)
    {
      // Rehydrate the XML reader into target object using the XML formatting.
      try
      {
        // Obtain the XML serializer for the target object type.
        XmlSerializer oSerializer = new XmlSerializer(oObject.GetType());

        // Obtain the object from XML.
        return oSerializer.Deserialize(oReader);
      }
      catch
      {
        return null;
      }
    }

    public static object LoadFromString(object oObject, string sString)
    {
      // Open a text reader from the specified string.
      StringReader oReader = null;
      try { oReader = new StringReader(sString); }
      catch { }

      // Rehydrate the text reader into target object using the XML formatting.
      object oTarget = Load(oObject, oReader);

      // Close the text reader resource.
      try { oReader.Close(); }
      catch { }

      // Return the taget object.
      return oTarget;
    }

    #endregion

    #region ►Byte Functionalities

    public static object LoadFromBytes(object oObject, byte[] oByteArray)
    {
      // Open a memory stream from the specified byte array.
      MemoryStream oReader = null;
      try { oReader = new MemoryStream(oByteArray); }
      catch { }

      // Rehydrate the memory stream into target object using the binary formatting, as UnloadToBytes writes it.
      object oTarget = Load(oObject, oReader, SerializationFormat.Binary);

      // Close the memory stream resource.
      try { oReader.Close(); }
      catch { }

      // Return the taget object.
      return oTarget;
    }

    #endregion

    #region ►File Functionalities

    public static bool Unload(object oObject, string sFilePath, SerializationFormat oFormat)
    {
      // Open a file stream from the specified file path.
      FileStream oStream = null;
      try { oStream = new FileStream(sFilePath, FileMode.Create, FileAccess.Write); }
      catch { }

      // Dehydrate the object into the target file stream using the specified serialization format.
      bool bResultFlag = Unload(oObject, oStream, oFormat);

      // Close the file stream resource.
      try { oStream.Close(); }
      catch { }

      // Return the resut flag of dehydration.
      return bResultFlag;
    }

    public static bool Unload(object oObject, string sFilePath)
    {
      // Dehydrate the object into the target file stream using the XML formatting.
      return Unload(oObject, sFilePath, SerializationFormat.Xml);
    }

    #endregion

    #region ►Stream Functionalities

    public static bool Unload(object oObject, Stream oStream, SerializationFormat oFormat)
    {
      // Dehydrate the object into the target file stream using the specified serialization format.
      try
      {
        // Check if the serialization format is binary.
        if (oFormat.Equals(SerializationFormat.Binary))
        {
          // Obtain the binary formatter.
          BinaryFormatter oFormatter = new BinaryFormatter();

          // Write the object to the binary stream.
          oFormatter.Serialize(oStream, oObject);
        }
        else
        {
          // Obtain the XML serializer for the target object type.
          XmlSerializer oSerializer = new XmlSerializer(oObject.GetType());

          // Write the object to the XML stream.
          oSerializer.Serialize(oStream, oObject);
        }

        // Return true flag.
        return true;
      }
      catch
      {
        return false;
      }
    }

    public static bool Unload(object oObject, Stream oStream)
    {
      // Dehydrate the object into the target file stream using the XML formatting.
      return Unload(oObject, oStream, SerializationFormat.Xml);
    }

    #endregion

    #region ►TextWriter Functionalities

    public static bool Unload(object oObject, TextWriter oWriter)
    {
      // Dehydrate the object into the target text writer using the XML formatting.
      try
      {
        // Obtain the XML serializer for the target object type.
        XmlSerializer oSerializer = new XmlSerializer(oObject.GetType());

        // Write the object to the text writer.
        oSerializer.Serialize(oWriter, oObject);

        // Return true flag.
        return true;
      }
      catch
      {
        return false;
      }
    }

    public static bool Unload(object oObject, XmlWriter oXmlWriter)
    {
      // Dehydrate the object into the target XML writer using the XML formatting.
      try
      {
        // Obtain the XML serializer for the target object type.
        XmlSerializer oSerializer = new XmlSerializer(oObject.GetType());

        // Write the object to the XML writer.
        oSerializer.Serialize(oXmlWriter, oObject);

        // Return true flag.
        return true;
      }
      catch
      {
        return false;
      }
    }

    public static string UnloadToString(object oObject)
    {
      // Open a text writer.
      try
      {
        // Obtaina a new string writer.
        StringWriter oWriter = new StringWriter();

        // Dehydrate the object into the target text writer using the XML formatting.
        Unload(oObject, oWriter);

        // Obtain the string from writer and close the text writer resource.
        string sString = oWriter.ToString();
        oWriter.Close();

        // Returns the string.
        return sString;
      }
      catch
      {
        return "";
      }
    }

    #endregion

    #region ►Byte Functionalities

    public static byte[] UnloadToBytes(object oObject)
    {
      // Open a memory stream.
      try
      {
        // Obtaina a new memory stream.
        MemoryStream oWriter = new MemoryStream();

        // Dehydrate the object into the target memory stream using the binary formatting.
        if (!Unload(oObject, oWriter, SerializationFormat.Binary)) { oWriter.Close(); return null; }

        // Obtain the byte array from memory stream and close it.
        byte[] oByteArray = oWriter.ToArray();
        oWriter.Close();

        // Returns the byte array.
        return oByteArray;
      }
      catch
      {
        return null;
      }
    }

    #endregion
  }

  #endregion
}
